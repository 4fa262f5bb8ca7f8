/*
 * Code-behind for the error dialog's view; it only loads the XAML markup.
 */
using System.Windows.Controls;

namespace Skeleton.Views {
    /// <summary>
    /// ErrorDialogView.xaml
    /// </summary>
    public partial class ErrorDialogView : UserControl {
        public ErrorDialogView() {
            this.InitializeComponent();
        }
    }
}
