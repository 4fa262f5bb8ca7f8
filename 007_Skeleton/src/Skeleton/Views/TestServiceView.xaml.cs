using System.Windows.Controls;

namespace Skeleton.Views
{
    public partial class TestServiceView : UserControl
    {
        public TestServiceView()
        {
            InitializeComponent();
        }
    }
}
