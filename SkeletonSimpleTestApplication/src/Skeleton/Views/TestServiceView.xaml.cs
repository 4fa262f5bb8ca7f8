/*
 * Code-behind for the service test view, which maps the graph-function list selection onto the
 * graph control.
 */
using System.Windows.Controls;
using Skeleton.Controls;

namespace Skeleton.Views
{
    public partial class TestServiceView : UserControl
    {
        public TestServiceView()
        {
            InitializeComponent();
        }

        private void graphFunction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The cast works only while the list items stay in the same order as the enum values.
            graph.GraphFunction = (GrapFunctionValues)graphFunction.SelectedIndex;
        }
    }
}
