/*
 * Code-behind for a workspace view with no content; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Skeleton.Views
{
	/// <summary>
    /// Interaction logic for NodesView.xaml
	/// </summary>
	public partial class NodesView : WorkspaceControl
	{
		public NodesView()
		{
			this.InitializeComponent();
		}
	}
}
