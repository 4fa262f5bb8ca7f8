/*
 * Loads one user's permissions from the server, shows them for editing and sends the edited
 * contract back. OnInitialize shows the loading dialog and requests "Service.Users.Permissions"
 * for the account's user name. The callback closes the dialog, stores the result and initializes
 * it. SaveCommand posts the whole UserPermissions contract to the update service and closes the
 * workspace only when the reply is not an error.
 */
using Skeleton.Service;
using Skeleton.Dialogs;
using Skeleton.Contracts;

namespace Skeleton.Workspaces
{
	public class UserPermissionsWorkspace : Workspace
	{
		UserAccount userAccount;
        InfoDialog loadinInfo = StandardDialogs.LoadinInfo;

        RelayCommand saveCommand;
        UserPermissionsContract userPermissions;
        PermissionContract selectedPermission;
		
        public UserPermissionsWorkspace()
            : base()
        {
            DisplayName = "Změna oprávnění";
            this.CloseCommand.Name = "Zpět";
        }

        /// <summary>
        /// OnInitialize reads userAccount.UserName, so the workspace must be built through this
        /// constructor before it is initialized.
        /// </summary>
        public UserPermissionsWorkspace(UserAccount userAccount) : this()
        {
            this.userAccount = userAccount;
        }

        protected override void OnInitialize()
        {
            base.ShowDialog(loadinInfo);
            this.ClientProxy.Request<UserPermissionsContract>("Service.Users.Permissions", this.userAccount.UserName, PermissionsRequestCallback);
        }

        void PermissionsRequestCallback(RequestCallbackArgument<UserPermissionsContract> c)
        {
            // The dialog is closed before the error check, so it also goes away when the request
            // fails; on error the previous contract stays.
            this.CloseDialog(loadinInfo);
            if (c.IsError)
            {
                return;
            }
            this.UserPermissions = c.Data;
            // Initialize runs after the setter has raised UserPermissions, and acts on the same
            // object the bindings now hold.
            this.UserPermissions.Initialize();
        }

        public RelayCommand SaveCommand
        {
            get
            {
                if (this.saveCommand == null)
                {
                    this.saveCommand = new UICommand(param => Save())
                    {
                        Name = "Uložit"
                    };
                }
                return this.saveCommand;
            }
        }

        void Save()
        {
            this.ClientProxy.Request<SkeletonResult>("Service.Users.Permissions.Update", this.UserPermissions, PermissionsUpdateRequestCallback);
        }

        void PermissionsUpdateRequestCallback(RequestCallbackArgument<SkeletonResult> c)
        {
            if (c.IsError)
            {
                return;
            }
            // An error reply leaves the workspace open with the edits intact.
            this.Close();
        }

        public PermissionContract SelectedPermission
        {
            get { return selectedPermission; }
            set {
                this.selectedPermission = value;
                this.OnPropertyChanged("SelectedPermission");
            }
        }


        public UserPermissionsContract UserPermissions
        {
            get
            {
                // Until the response arrives, bindings and Save see a fresh empty contract instead
                // of null.
                if (this.userPermissions == null)
                {
                    this.userPermissions = new UserPermissionsContract();
                }
                return userPermissions;
            }
            set
            {
                if (userPermissions == value)
                    return;
                userPermissions = value;
                this.OnPropertyChanged("UserPermissions");
            }
        }
    }
}
