/*
 * Code-behind for a workspace control whose constructor only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;


namespace Skeleton.Views
{
    /// <summary>
    /// Interaction logic for DesignTimePageView.xaml
    /// </summary>
    public partial class DesignTimePageView : WorkspaceControl
    {
        public DesignTimePageView()
        {
            InitializeComponent();
        }
    }
}
