/*
 * Code-behind for a permissions view that pushes the tree's selected item into the
 * UserPermissionsWorkspace data context as its selected permission.
 */
using System.Windows;
using System.Windows.Controls;
using Skeleton.Workspaces;
using Skeleton.Contracts;


namespace Skeleton.Views
{
    /// <summary>
    /// Interaction logic for UserPermissionsView.xaml
    /// </summary>
    public partial class UserPermissionsView : UserControl
    {
        public UserPermissionsView()
        {
            InitializeComponent();
        }

        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Get view model
            var workspace = DataContext as UserPermissionsWorkspace;
            if (workspace == null) return;

            // If the selected node isn't a PermissionContract, as yields null, which clears the
            // workspace's selection.
            workspace.SelectedPermission = e.NewValue as PermissionContract;
        }
    }
}
