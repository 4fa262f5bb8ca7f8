using Skeleton.Interfaces;
using Skeleton.Workspaces;

[assembly: RibbonTab("C8D1A4E2-6B3F-4A57-9E0D-7F2B5C8A1D36", Header = "Vývoj")]
[assembly: RibbonGroup("2E9F7B41-5C6D-4E83-A1B2-9D0C3F4E5A67", "C8D1A4E2-6B3F-4A57-9E0D-7F2B5C8A1D36", Header = "Služba")]

namespace Skeleton.Interfaces
{
    /// <summary>
    /// Ribbon interface of the test application
    /// </summary>
    public static class TestServiceInterface
    {
        /// <summary>
        /// Show the service test workspace.
        /// </summary>
        [RibbonButton("A4B7C0D3-1E2F-4A5B-8C9D-0E1F2A3B4C5D", // Instance guid
                      "2E9F7B41-5C6D-4E83-A1B2-9D0C3F4E5A67", // Group guid
                       Label = "Test služby",
                       LargeImage = "pack://application:,,,/Skeleton.UI;component/Images/Node48.png")]
        public static void ShowTestService()
        {
            SkeletonEnvironment.AddWorkspace(new TestServiceWorkspace());
        }
    }
}
