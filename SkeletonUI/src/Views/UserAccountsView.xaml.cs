/*
 * Code-behind for an empty workspace view; the constructor only loads the XAML markup.
 */
using System.Windows.Controls;

namespace Skeleton.Views
{
    /// <summary>
    /// Interaction logic for UserAccountsView.xaml
    /// </summary>
    public partial class UserAccountsView : WorkspaceControl
    {
        public UserAccountsView()
        {
            this.InitializeComponent();
        }
    }
}
