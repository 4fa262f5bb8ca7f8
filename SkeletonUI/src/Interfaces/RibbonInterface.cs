using Skeleton.Workspaces;

namespace Skeleton.Interfaces
{
    /// <summary>
    /// Standard ribbon interface
    /// </summary>
    public static class RibbonInterface
    {
        /// <summary>
        /// Show user account list.
        /// </summary>
        [RibbonButton("3E77ED30-6D5D-4509-9F72-1AE4B5FA9216", // Instance guid
                      "7039A1AE-2D68-44B8-9D53-65B151372141", // Group guid
                       Label = "Uživatelské účty", 
                       LargeImage="pack://application:,,,/Skeleton.UI.Core;component/Resources/Users64.png")]
        public static void ShowUserList()
        {
            SkeletonEnvironment.AddWorkspace(UserAccountsWorkspace.OneInstance);
        }

        /// <summary>
        /// Show event log list.
        /// </summary>
        [RibbonButton("331D0F0A-35C7-4CD8-B47B-B2D7F0639497", // Instance guid
                      "7039A1AE-2D68-44B8-9D53-65B151372141", // Group guid
                       Label = "Protokol událostí",
                       LargeImage = "pack://application:,,,/Skeleton.UI;component/Images/Pen48.png")]
        public static void ShowEventLog()
        {
            SkeletonEnvironment.AddWorkspace(EventLogsWorkspace.OneInstance);
        }

        /// <summary>
        /// Show nodes list.
        /// </summary>
        [RibbonButton("F45F36CC-B60C-40E5-8A09-32F7FCF2727E", // Instance guid
                      "7039A1AE-2D68-44B8-9D53-65B151372141", // Group guid
                       Label = "Seznam uzlů systému",
                       LargeImage = "pack://application:,,,/Skeleton.UI;component/Images/Node48.png")]
        public static void ShowNodes()
        {
            SkeletonEnvironment.AddWorkspace(NodesWorkspace.OneInstance);
        }
    }
}
