/*
 * Hands the password typed into the PasswordBox to the bound UserLoginWorkspace's LoginCommand
 * when the login button is clicked.
 */
using System.Windows;
using System.Windows.Controls;
using Skeleton.Workspaces;

namespace Skeleton.Views
{
    /// <summary>
    /// Interaction logic for UserLoginView.xaml
    /// </summary>
    public partial class UserLoginView : UserControl
    {
        public UserLoginView()
        {
            this.InitializeComponent();
        }

        void buttonLogin_Click(object sender, RoutedEventArgs e)
        {
            UserLoginWorkspace ws = base.DataContext as UserLoginWorkspace;
            string password = passwordInput.Password;
            // The box is emptied before the command runs, so the password does not stay in it
            // after a failed attempt.
            passwordInput.Password = "";
            ws.LoginCommand.Execute(password);
        }

    }
}
