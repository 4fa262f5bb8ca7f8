/*
 * Manages the user account list. It loads the accounts from the service and offers commands to
 * add, edit and delete accounts, change permissions, and reset or change passwords. Actions that
 * need input open a child workspace as a dialog, and that dialog's callback sends the request.
 * Other actions show a processing dialog and send their request at once. Each request callback
 * closes its dialog and returns on error. The insert, update and delete callbacks then adjust the
 * list, and these three plus the reset callback show the server's message. OneInstance hands out a
 * single shared instance, which is discarded on close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Skeleton.Service;
using Skeleton.Contracts;
using Skeleton.Dialogs;

namespace Skeleton.Workspaces
{
    /// <summary>
    /// Workspace displaying a list of user accounts.
    /// </summary>
    public sealed class UserAccountsWorkspace : Workspace
    {
        /// <summary>
        /// Cleared in OnClose so the next OneInstance read creates a new workspace rather than
        /// reusing a closed one.
        /// </summary>
        private static UserAccountsWorkspace oneInstance;

        private ObservableCollection<UserAccount> userAccountList;
        private UserAccount selectedUserAccount;
        
        /// <summary>
        /// Both dialogs are kept in fields so each callback closes the same object that its request
        /// step showed.
        /// </summary>
        private InfoDialog loadinInfo = StandardDialogs.LoadinInfo;
        private InfoDialog processingInfo = StandardDialogs.ProcessingInfo;

        public UserAccountsWorkspace()
        {
            DisplayName = "Uživatelské účty";

            MainCommands= new GroupCommand()
            {
                GroupName = "Formulář",
                Commands = new List<RelayCommand> {
                    RefreshCommand
                }
            };

            // Edit, delete and permissions get IsSelectedUserAccount as a second delegate, which
            // ties them to a current selection; adding needs no existing account, so it has none.
            UserAccountCommands= new GroupCommand()
            {
                GroupName = "Uživatelský účet",
                Commands = new List<RelayCommand>
                {
                    new UICommand(param => AddUserAccount()) { Name="Přidat uživatelský účet" },
                    new UICommand(param => EditUserAccount(), param => IsSelectedUserAccount()) { Name="Editovat uživatelský účet" },
                    new UICommand(param => DeleteUserAccount(), param => IsSelectedUserAccount()) { Name="Odstranit uživatelský účet" },
                    new UICommand(param => EditPermissions(), param => IsSelectedUserAccount()) { Name="Změnit oprávnění uživatele" }
                }
            };

            // Both password commands likewise depend on a selected account, because each acts on
            // SelectedUserAccount.
            PasswordCommands = new GroupCommand()
            {
                GroupName = "Heslo",
                Commands = new List<RelayCommand>
                {
                    new UICommand(param => PasswordReset(), param => IsSelectedUserAccount()) { Name="Smazat heslo" },
                    new UICommand(param => PasswordChange(), param => IsSelectedUserAccount()) { Name="Změnit heslo" }
                }
            };
        }

        public static UserAccountsWorkspace OneInstance
        {
            get
            {
                if (oneInstance == null)
                {
                    oneInstance = new UserAccountsWorkspace();
                }
                return oneInstance;
            }
        }

        protected override void OnInitialize()
        {
            ShowDialog(loadinInfo);
            ClientProxy.Request<List<UserAccount>>("Service.Users", UserListRequestCallback);
        }

        protected override void OnClose()
        {
            oneInstance = null;
            base.OnClose();
        }


        #region Permissions
        
        private void EditPermissions()
        {
            ShowDialog(new UserPermissionsWorkspace(SelectedUserAccount));
        }

        #endregion

        #region Passwords

        /// <summary>
        /// Handler - password change.
        /// </summary>
        private void PasswordChange()
        {
            ShowDialog(new PasswordUpdateWorkspace(SelectedUserAccount));
        }

        /// <summary>
        /// Handler - password reset
        /// </summary>
        private void PasswordReset()
        {
            ShowDialog(processingInfo);
            // Sends only the user name; the callback shows the reset result's message when the
            // request succeeds.
            ClientProxy.Request<SkeletonResult>("Service.Users.Password.Reset", selectedUserAccount.UserName, PasswordResetRequestCallback);
        }

        private void PasswordResetRequestCallback(RequestCallbackArgument<SkeletonResult> data)
        {
            CloseDialog(processingInfo);

            if (data.IsError) return;

            ShowDialog(new InfoDialog(data.Data.Message, 1000));
        }

        #endregion

        #region Users
        /// <summary>
        /// Return true if the current user account is selected.
        /// </summary>
        private bool IsSelectedUserAccount()
        {
            return (SelectedUserAccount != null);
        }

        private void UserListRequestCallback(RequestCallbackArgument<List<UserAccount>> e)
        {
            CloseDialog(loadinInfo);

            if (e.IsError) return;

            // Wrapping the result in a new ObservableCollection replaces the whole list, so the
            // setter raises one UserAccounts change instead of one per item; SelectedUserAccount
            // is left as it was.
            UserAccounts = new ObservableCollection<UserAccount>(e.Data);
        }

        private void AddUserAccount()
        {
            // The callback-only constructor starts with a blank account, and
            // InsertUserDialogCallback runs only when that dialog is saved.
            ShowDialog(new UserAccountEditWorkspace(InsertUserDialogCallback));
        }

        private void InsertUserDialogCallback(UserAccount userAccount)
        {
            ShowDialog(processingInfo);
            ClientProxy.Request<UpdateUserAccountResult>("Service.Users.Insert", userAccount, InsertUserRequestCallback);
        }

        private void InsertUserRequestCallback(RequestCallbackArgument<UpdateUserAccountResult> e)
        {
            CloseDialog(processingInfo);

            if (e.IsError) return;

            // The account from the server's result is added and selected, not the one typed into
            // the dialog.
            UserAccounts.Add(e.Data.UserAccount);
            SelectedUserAccount = e.Data.UserAccount;

            ShowDialog(new InfoDialog(e.Data.Message, 2000));
        }

        private void EditUserAccount()
        {
            // The dialog receives the result of SelectedUserAccount.Copy() rather than the listed
            // object; EditUserDialogCallback runs only on save.
            ShowDialog(new UserAccountEditWorkspace(SelectedUserAccount.Copy(), EditUserDialogCallback));
        }

        private void EditUserDialogCallback(UserAccount userAccount)
        {
            ShowDialog(processingInfo);
            ClientProxy.Request<UpdateUserAccountResult>("Service.Users.Update", userAccount, UpdateUserRequestCallback);
        }

        private void UpdateUserRequestCallback(RequestCallbackArgument<UpdateUserAccountResult> e)
        {
            CloseDialog(processingInfo);

            if (e.IsError) return;

            // Rearange user accounts
            int index = UserAccounts.IndexOf(SelectedUserAccount);
            UserAccounts.RemoveAt(index);
            UserAccounts.Insert(index, e.Data.UserAccount);
            // Re-selecting is needed because the previously selected object was just removed from
            // the list.
            SelectedUserAccount = e.Data.UserAccount;

            ShowDialog(new InfoDialog(e.Data.Message, 2000));
        }

        private void DeleteUserAccount()
        {
            ShowDialog(processingInfo);
            ClientProxy.Request<SkeletonResult>("Service.Users.Delete", SelectedUserAccount.UserName, DeleteUserRequestCallback);
        }

        private void DeleteUserRequestCallback(RequestCallbackArgument<SkeletonResult> e)
        {
            CloseDialog(processingInfo);

            if (e.IsError) return;

            // Only a successful result removes the account; the message is shown in either case.
            if (e.Data.Success)
            {
                // The row is matched by UserID against the current selection, so the selected
                // account must still be in the list or First throws.
                UserAccount account = UserAccounts.First(u => u.UserID == SelectedUserAccount.UserID);
                UserAccounts.Remove(account);
            }

            ShowDialog( new InfoDialog(e.Data.Message, 2000));
        }
        #endregion

        public ObservableCollection<UserAccount> UserAccounts
        {
            get
            {
                if (userAccountList == null)
                {
                    userAccountList = new ObservableCollection<UserAccount>();
                }
                return userAccountList;
            }
            set
            {
                // Reference comparison: assigning the same collection instance raises no
                // notification.
                if (userAccountList == value) return;
                userAccountList = value;
                OnPropertyChanged("UserAccounts");
            }
        }

        public UserAccount SelectedUserAccount
        {
            get
            {
                return selectedUserAccount;
            }
            set
            {
                if (selectedUserAccount == value) return;
                selectedUserAccount = value;
                OnPropertyChanged("SelectedUserAccount");
            }
        }

        /// <summary>
        /// Set once in the constructor; nothing in this class reassigns them.
        /// </summary>
        public GroupCommand MainCommands{ get; set; }
        public GroupCommand UserAccountCommands{ get; set; }
        public GroupCommand PasswordCommands{ get; set; }
    }
}
