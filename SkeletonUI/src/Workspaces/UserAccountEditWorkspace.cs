/*
 * Dialog workspace for creating or editing one user account. It holds the account being edited and
 * a callback. Its save command passes the account to that callback and then closes the dialog.
 */
using System;
using Skeleton.Contracts;
using System.Windows;

namespace Skeleton.Workspaces
{
    public class UserAccountEditWorkspace : Workspace
    {
        private Action<UserAccount> callback;

        private UserAccount userAccount;
        
        private RelayCommand saveCommand;

        /// <summary>
        /// Both other constructors chain here first, so every instance gets this title and the
        /// relabelled close command.
        /// </summary>
        public UserAccountEditWorkspace()
        {
            DisplayName = "Změna účtu";
            CloseCommand.Name = "Zpět";
        }

        /// <summary>
        /// Used for inserting: the form starts from a new, blank UserAccount.
        /// </summary>
        public UserAccountEditWorkspace(Action<UserAccount> callback): this()
        {
            this.callback = callback;
            this.userAccount = new UserAccount();
        }

        public UserAccountEditWorkspace(UserAccount userAccount, Action<UserAccount> callback)
            : this()
        {
            this.callback = callback;
            this.userAccount = userAccount;
        }

        public RelayCommand SaveCommand
        {
            get
            {
                if (saveCommand == null)
                {
                    saveCommand = new UICommand(param => Save()) { Name="Uložit" };
                }
                return saveCommand;
            }
        }

        private void Save()
        {
            // The callback runs before Close and only on save, so closing through the back command
            // never invokes it.
            callback(UserAccount);
            Close();
        }

        public UserAccount UserAccount
        {
            get
            {
                return userAccount;
            }
            set
            {
                if (userAccount == value) return;
                userAccount = value;
                OnPropertyChanged("UserAccount");
            }
        }

    }
}
