/*
 * Shows an XmlDocument in a WPF TreeView. Setting the XmlDocument dependency property fires a
 * change callback. The callback rebinds xmlTree's ItemsSource through a new XmlDataProvider, or
 * clears it when the value is null. The binding is rebuilt on every change, not updated in place.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml;

namespace Skeleton.Controls
{
    /// <summary>
    /// Interaktionslogik für XMLViewer.xaml
    /// </summary>
    public partial class XMLViewer : UserControl
    {
        public static readonly DependencyProperty XmlDocumentProperty =
                                DependencyProperty.Register("XmlDocument",
                                typeof(XmlDocument),
                                typeof(XMLViewer),
                                new FrameworkPropertyMetadata(
                                new PropertyChangedCallback(XmlDocumentPropertyChange)));

        /// <summary>
        /// Runs after each change of the property value, whether set directly, by binding or by
        /// style.
        /// </summary>
        private static void XmlDocumentPropertyChange(DependencyObject source, DependencyPropertyChangedEventArgs e) {
            (source as XMLViewer).BindXMLDocument();
            }

        public XMLViewer() {
            InitializeComponent();
            }

        public XmlDocument XmlDocument {
            get { return (XmlDocument)GetValue(XmlDocumentProperty); }
            set { SetValue(XmlDocumentProperty, value); }
            }

        private void BindXMLDocument()
        {
            // Clearing ItemsSource on null keeps nodes of an earlier document from staying
            // visible.
            if (XmlDocument == null)
                xmlTree.ItemsSource = null;
            else
            {
                XmlDataProvider provider = new XmlDataProvider();
                provider.Document = XmlDocument;
                Binding binding = new Binding();
                binding.Source = provider;
                // child::node() selects every top-level node, so the root element and any sibling
                // comments or processing instructions become the tree's first items.
                binding.XPath = "child::node()";
                xmlTree.SetBinding(TreeView.ItemsSourceProperty, binding);
            }
        }
    }
}
