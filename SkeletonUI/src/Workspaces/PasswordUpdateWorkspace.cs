/*
 * Changes the password of one user account. The update command takes a string array holding the
 * original password and then the new one. It shows a processing dialog and sends an asynchronous
 * update request through the workspace's service client. The callback closes that dialog. On
 * success it shows the server's message and closes the workspace; on a reported failure the
 * message goes to FailureMessage, where the view can bind to it.
 */
using Skeleton.Contracts;
using Skeleton.Dialogs;
using Skeleton.Service;

namespace Skeleton.Workspaces
{
    public class PasswordUpdateWorkspace : Workspace
    {
        private UserAccount userAccount;
        private RelayCommand changeCommand;
        private string failureMessage;

        public PasswordUpdateWorkspace()
        {
            DisplayName = "Změna účtu";
        }

        public PasswordUpdateWorkspace(UserAccount userAccount) : this()
        {
            // Change reads UserName from this account, so it must be set before the command runs.
            this.userAccount = userAccount;
        }

        public RelayCommand UpdateCommand
        {
            get
            {
                if (changeCommand == null)
                {
                    // The parameter must be a string array with at least two items, original
                    // password first; anything else makes the cast or the index throw.
                    changeCommand = new UICommand((param) => Change(((string[])param)[0], ((string[])param)[1])) { Name = "Změnit" };
                }
                return changeCommand;
            }
        }

        public string FailureMessage
        {
            get { return failureMessage; }
            set
            {
                if (failureMessage != value)
                {
                    failureMessage = value;
                    OnPropertyChanged("FailureMessage");
                }
            }
        }

        private InfoDialog processingInfo = StandardDialogs.ProcessingInfo;

        private void Change(string originalPassword, string newPassword)
        {
            // Cleared first so a message from an earlier attempt does not stay visible during the
            // new request.
            FailureMessage = "";
            ShowDialog(processingInfo);
            var request = new UpdatePasswordRequisites()
            {
                UserName = userAccount.UserName,
                OriginalPassword = originalPassword,
                NewPassword = newPassword
            };
            ClientProxy.Request<SkeletonResult>("Service.Users.Password.Update", request, UpdatePasswordCallback);
        }

        private void UpdatePasswordCallback(RequestCallbackArgument<SkeletonResult> c)
        {
            CloseDialog(processingInfo);

            // Error replies get no handling beyond closing the processing dialog above.
            if (c.IsError)
            {
                return;
            }

            if (c.Data.Success)
            {
                ShowDialog(new InfoDialog(c.Data.Message));
                Close();
            }
            else
            {
                // The workspace stays open here, so the user can retry with the message shown.
                FailureMessage = c.Data.Message;
            }
        }
    }
}
