/*
 * Code-behind for the info dialog's view; it does nothing beyond loading the view's XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using Skeleton.Dialogs;

namespace Skeleton.Views {
    /// <summary>
    /// InfoDialogView.xaml
    /// </summary>
    public partial class InfoDialogView : UserControl {
        public InfoDialogView() {
            this.InitializeComponent();
        }
    }
}
