using System.Windows.Controls;

namespace Skeleton.Views {
    /// <summary>
    /// Základ pohledů pracovních ploch
    /// </summary>
    public class WorkspaceControl : UserControl {
    }
}
