using System.Windows;
using System.Windows.Controls;


namespace Skeleton.Views
{
    /// <summary>
    /// Interaction logic for WelcomePageView.xaml
    /// </summary>
    public partial class WelcomePageView : WorkspaceControl
    {
        public WelcomePageView()
        {
            InitializeComponent();
        }
    }
}
