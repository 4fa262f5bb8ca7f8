/*
 * A workspace that only sets a fixed display name and adds no other behavior.
 */
namespace Skeleton.Workspaces
{
    internal sealed class DesignTimePageWorkspace : Workspace
    {
        public DesignTimePageWorkspace()
        {
            DisplayName = "Design time page";
        }
    }
}
