/*
 * Creates the main frame view model when the control loads and makes it the data context.
 */
using System.Windows;
using System.Windows.Controls;
using Skeleton.Workspaces;
using System.ComponentModel;

namespace Skeleton.Views
{
    /// <summary>
    /// Interaction logic for MainFrameView.xaml
    /// </summary>
    public partial class MainFrameView : UserControl
    {
        public MainFrameView()
        {
            this.InitializeComponent();
        }

        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            MainFrameWorkspace mainFrame = new MainFrameWorkspace();
            // Initialization is skipped in the designer, where it would load modules and start the
            // login flow; the frame is still assigned for binding.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                mainFrame.Initialize();
            }
            this.DataContext = mainFrame;
        }
    }
}
