/*
 * Code-behind for a WPF user control; the constructor only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace Skeleton.Views
{
    public partial class UserAccountEditView : UserControl
    {
        public UserAccountEditView()
        {
            InitializeComponent();
        }
    }
}
