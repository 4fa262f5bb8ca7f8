/*
 * Code-behind for a password form that hands both password boxes' contents to its
 * PasswordUpdateWorkspace data context when the update button is clicked.
 */
using System.Windows;
using System.Windows.Controls;
using Skeleton.Workspaces;


namespace Skeleton.Views
{
    /// <summary>
    /// Interaction logic for PasswordUpdateView.xaml
    /// </summary>
    public partial class PasswordUpdateView : UserControl
    {
        public PasswordUpdateView()
        {
            InitializeComponent();
        }

        private void buttonUpdate_Click(object sender, RoutedEventArgs e)
        {
            // Get view model
            var workspace = DataContext as PasswordUpdateWorkspace;

            string original = originalPasswordInput.Password;
            // Each box is cleared right after it is read, so the entered passwords are gone from
            // the form before the command runs.
            originalPasswordInput.Password = "";

            string current = newPasswordInput.Password;
            newPasswordInput.Password = "";

            // Order matters to the command: index 0 holds the original password and index 1 the
            // new one.
            workspace.UpdateCommand.Execute(new string[] { original, current });

        }
    }
}
