/*
 * Fills its TreeView with sample data each time it loads: two roots, Root1 and Root2, each with
 * fifty children labelled SubItem 0 to SubItem 49.
 */
using System.Windows;
using System.Windows.Controls;

namespace Belveza.Forms.Wpf.IDE
{
    /// <summary>
    /// Interaction logic for FakeTreeControl.xaml
    /// </summary>
    public partial class FakeTreeControl : System.Windows.Controls.UserControl
    {
        public FakeTreeControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The tree is cleared first, so if Loaded fires again after the control is removed from
        /// the visual tree and added back, it still holds the two roots once.
        /// </summary>
        private void tv_Loaded(object sender, RoutedEventArgs e)
        {
            tv.Items.Clear();
            TreeViewItem root1 = new TreeViewItem() { Header = "Root1" };
            // One variable serves every child; once an item is added, its parent's Items
            // collection holds it.
            TreeViewItem newItem = null;

            for (int index = 0; index < 50; index++)
            {
                newItem = new TreeViewItem();
                newItem.Header = "SubItem " + index.ToString();
                root1.Items.Add(newItem);
            }

            TreeViewItem root2 = new TreeViewItem() { Header = "Root2" };

            for (int index = 0; index < 50; index++)
            {
                newItem = new TreeViewItem();
                newItem.Header = "SubItem " + index.ToString();
                root2.Items.Add(newItem);
            }

            tv.Items.Add(root1);
            tv.Items.Add(root2);
        }

    }
}
