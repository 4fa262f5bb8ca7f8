/*
 * Workspace that greets the current user by salutation.
 */
using System.Windows;
using Skeleton.Service;

namespace Skeleton.Workspaces
{
    internal sealed class WelcomePageWorkspace : Workspace
    {
        public WelcomePageWorkspace()
        {
            DisplayName = "Welcome";
        }

        public string WelcomeMessage
        {
            get
            {
                // Evaluated on every read, so it reflects the context user's current salutation;
                // no change notification is raised.
                string salutation = SkeletonEnvironment.Context.User.Salutation;
                return string.Format("Vítej {0}", salutation);
            }
        }
    }
}
