/*
 * Code-behind for a workspace control whose constructor only loads the XAML, so its behaviour
 * lives in markup and the data context.
 */
using System.Windows;
using System.Windows.Controls;
using Skeleton.Contracts;
using Skeleton.Workspaces;


namespace Skeleton.Views
{
    /// <summary>
    /// Interaction logic for EventLogsView.xaml
    /// </summary>
    public partial class EventLogsView : WorkspaceControl
    {
        public EventLogsView()
        {
            InitializeComponent();
        }
    }
}
