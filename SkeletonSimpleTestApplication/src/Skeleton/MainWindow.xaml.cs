/*
 * Code-behind for the main application window; it only loads the window's markup.
 */
using System.Windows;

namespace Skeleton
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
