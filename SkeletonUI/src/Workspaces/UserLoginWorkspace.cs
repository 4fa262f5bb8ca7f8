/*
 * Runs the sign-in screen: it fetches the account list, lets the user pick an account and sends
 * that account's name with a password to the login service. Picking an account sets
 * SelectedUserAccount, which also changes IsSelectedUserAccount, and Back clears it to return to
 * the list. A successful login stores the account and session as the global context, builds the
 * user environment, closes this workspace and opens the welcome page. A refused login shows the
 * server's message in FailureMessage. One shared instance is kept in a static field and dropped
 * when the workspace closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Skeleton.Service;
using Skeleton.Contracts;
using Skeleton.Dialogs;
using Skeleton.Interfaces;

namespace Skeleton.Workspaces
{
    public sealed class UserLoginWorkspace : Workspace
    {
        /// <summary>
        /// Created lazily by OneInstance and set back to null in OnClose, so the next OneInstance
        /// after a close yields a new, uninitialized workspace.
        /// </summary>
        static UserLoginWorkspace oneInstance;

        InfoDialog loadinInfo = StandardDialogs.LoadinInfo;
        InfoDialog loginInfo = new InfoDialog("Čekej!\nProbíhá přihlášení do systému.") { Animated = true };

        ObservableCollection<UserAccount> userAccountList;
        UserAccount selectedUserAccount;
        string failureMessage;

        public UserLoginWorkspace() :
            base()
        {
            this.DisplayName = "Přihlášení do systému";
            this.Around = WorkspaceAround.Center;

            this.SelectAccountCommand = new UICommand(param => SelectAccount((UserAccount)param));
            this.LoginCommand = new UICommand(param => Login((string)param))
            {
                Name = "Přihlásit"
            };
            this.BackCommand = new UICommand(param => Back())
            {
                Name = "Zpět"
            };
        }

        public static UserLoginWorkspace OneInstance
        {
            get
            {
                if (oneInstance == null)
                {
                    oneInstance = new UserLoginWorkspace();
                }
                return oneInstance;
            }
        }


        protected override void OnInitialize()
        {
            base.ShowDialog(loadinInfo);
            this.ClientProxy.Request<List<UserAccount>>("Service.Users", UserListRequestCallback);
        }

        protected override void OnClose()
        {            
            // Cleared before the base close so that a later OneInstance call builds a new
            // workspace instead of returning this closed one.
            oneInstance = null;
            base.OnClose();
        }

        void Back()
        {
            this.SelectedUserAccount = null;
        }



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
                if (userAccountList == value)
                    return;
                userAccountList = value;
                OnPropertyChanged("UserAccounts");
            }
        }

        public UserAccount SelectedUserAccount
        {
            get { return selectedUserAccount; }
            set
            {
                if (selectedUserAccount == value)
                    return;
                selectedUserAccount = value;
                OnPropertyChanged("SelectedUserAccount");
                // IsSelectedUserAccount is computed from SelectedUserAccount, so its change has to
                // be announced here too.
                OnPropertyChanged("IsSelectedUserAccount");
            }
        }

        public RelayCommand LoginCommand { get; set; }

        public RelayCommand SelectAccountCommand { get; set; }

        public RelayCommand BackCommand { get; set; }

        public String UserName { get; set; }

        public String UserPassword { get; set; }

        public string FailureMessage
        {
            get { return failureMessage; }
            set
            {
                if (failureMessage == value)
                    return;
                failureMessage = value;
                OnPropertyChanged("FailureMessage");
            }
        }

        #region Callback

        void UserListRequestCallback(RequestCallbackArgument<List<UserAccount>> c)
        {
            // Closed before any checks, so the loading dialog disappears even when the request
            // fails or returns no data; in both of those cases the list keeps its previous
            // contents.
            base.CloseDialog(loadinInfo);
            if (c.IsError)
            {                
                return;
            }
            if (c.Data == null)
            {
                return;
            }
            // A new collection replaces the old one, so the setter raises UserAccounts once
            // instead of raising one notification per account.
            this.UserAccounts = new ObservableCollection<UserAccount>(c.Data);
        }

        #endregion Callback


        #region Command

        public bool IsSelectedUserAccount { get { return SelectedUserAccount != null; } }

        void SelectAccount(UserAccount userAccount)
        {
            this.FailureMessage = "";
            this.SelectedUserAccount = userAccount;
        }

        /// <summary>
        /// The password comes in as the command parameter from the view rather than from
        /// UserPassword; the user name is taken from the selected account.
        /// </summary>
        void Login(string password)
        {
            // Clearing first removes the message from a previous failed attempt while the new one
            // runs.
            this.FailureMessage = "";
            this.ShowDialog(loginInfo);

            LoginRequisites requisites = new LoginRequisites()
            {
                UserName = this.SelectedUserAccount.UserName,
                Password = password
            };
            this.ClientProxy.Request<LoginResult>("Skeleton.Service.Login", requisites, LoginCallback);
        }

        void LoginCallback(RequestCallbackArgument<LoginResult> c)
        {
            this.CloseDialog(loginInfo);
            if (c.IsError)
            {
                return;
            }            
            if (c.Data.Success)
            {
                // The context is assigned before CreateUserEnvironment and before the welcome page
                // is added, so both run with the signed-in account and session already in place.
                SkeletonEnvironment.Context = new SkeletonContext(this.SelectedUserAccount, c.Data.Session);
                SkeletonEnvironment.CreateUserEnvironment();

                this.Close();
                SkeletonEnvironment.AddWorkspace(new WelcomePageWorkspace());
            }
            else {
                this.FailureMessage = c.Data.Message;
            }
        }

        #endregion Command
    }
}
