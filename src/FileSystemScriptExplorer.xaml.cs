/*
 * Shows the machine's logical drives as a tree of folders and files that is read from disk only as
 * nodes are expanded, and reports selected files through OpenDocument. UserControl_Initialized
 * adds one node per drive holding a single null placeholder child, which gives it an expander.
 * folder_Expanded swaps that placeholder for the subfolders, each set up the same way, followed by
 * the files that pass ExtensionFilter. Folder and file nodes keep their full path in Tag and only
 * the last path segment in Header, while drive nodes show the whole drive path.
 * foldersItem_SelectedItemChanged rebuilds SelectedImagePath from the headers and raises
 * OpenDocument when the selected Tag is an existing file.
 */
using Belveza.Forms.Wpf.IDE.Interfaces;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace Belveza.Forms.Wpf.IDE
{
    /// <summary>
    /// Interaction logic for FileSystemScriptExplorer.xaml
    /// </summary>
    public partial class FileSystemScriptExplorer : UserControl, IScriptExplorer
    {
        /// <summary>
        /// Dummy node used to fill the HardDrive nodes
        /// </summary>
        private object dummyNode = null;

        public event ScriptDocumentEventHandler OpenDocument;
        public string SelectedImagePath { get; set; }
        /// <summary>
        /// Null lets every file through. Entries are compared case-insensitively with
        /// Path.GetExtension, which keeps the leading dot, so ".js" matches "a.JS" while "js"
        /// matches nothing.
        /// </summary>
        public string[] ExtensionFilter { get; set; }

        public FileSystemScriptExplorer()
        {
            this.InitializeComponent();
        }

        private void folder_Expanded(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = (TreeViewItem)sender;
            // Only a node still holding just the placeholder is read, so the first expansion lists
            // the folder and later expansions keep the children already built.
            if (item.Items.Count == 1 && item.Items[0] == dummyNode)
            {
                item.Items.Clear();
                string raiz = item.Tag.ToString();
                try
                {
                    foreach (string s in Directory.GetDirectories(raiz))
                    {
                        TreeViewItem newFolder = new TreeViewItem();
                        // Header is the text after the last backslash, e.g. "C:\src\lib" shows as
                        // "lib"; the full path stays in Tag for the next expansion.
                        newFolder.Header = s.Substring(s.LastIndexOf("\\") + 1);
                        newFolder.Tag = s;
                        newFolder.FontWeight = FontWeights.Normal;
                        newFolder.Items.Add(dummyNode);
                        newFolder.Expanded += new RoutedEventHandler(folder_Expanded);
                        item.Items.Add(newFolder);
                    }
                    foreach (string s in Directory.GetFiles(raiz))
                    {
                        if (this.ExtensionFilter != null)
                        {
                            // Verifica a filtragem de arquivo
                            bool isValidExtension = false;
                            string fileExtension = Path.GetExtension(s);
                            for (int i = 0; i < this.ExtensionFilter.Length; i++)
                            {
                                if (string.Compare(fileExtension, this.ExtensionFilter[i], true) == 0)
                                {
                                    isValidExtension = true;
                                    break;
                                }
                            }

                            if (!isValidExtension) continue;
                        }

                        TreeViewItem newFile = new TreeViewItem();
                        newFile.Header = s.Substring(s.LastIndexOf("\\") + 1);
                        newFile.Tag = s;
                        newFile.FontWeight = FontWeights.Normal;
                        // Files get neither the placeholder nor the expand handler, so they show
                        // no expander.
                        item.Items.Add(newFile);
                    }
                }
                catch (Exception)
                {
                    // A folder that cannot be read gets its placeholder back, so a later expand
                    // reads it again.
                    item.Items.Clear();
                    item.Items.Add(dummyNode);
                }
            }
        }

        /// <summary>
        /// SelectedImagePath is rebuilt by walking from the selected node up to the root and
        /// prefixing each header. Selecting "b.js" under "src" under "C:\" gives "b.js", then
        /// "src\b.js", then "C:\src\b.js", because the drive header already ends in a backslash.
        /// </summary>
        private void foldersItem_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TreeView tree = (TreeView)sender;
            TreeViewItem item = (TreeViewItem)tree.SelectedItem;
            if (item == null) return;

            string selectedpath = (string)item.Tag;
            this.SelectedImagePath = string.Empty;
            string headerPart = string.Empty;
            string startPart = string.Empty;
            do
            {
                headerPart = item.Header.ToString();
                if (headerPart.Contains("\\"))
                {
                    // Só adiciona o '\' uma única vez
                    startPart = string.Empty;
                }

                this.SelectedImagePath = headerPart + startPart + this.SelectedImagePath;
                // A node whose parent is the TreeView itself is a drive root and ends the walk.
                if (item.Parent.GetType().Equals(typeof(TreeView)))
                {
                    break;
                }

                item = (TreeViewItem)item.Parent;
                startPart = "\\";
            } while (true);

            // The Tag, not the rebuilt path, decides whether a document opens, so selecting a
            // drive or folder only updates SelectedImagePath.
            if (File.Exists(selectedpath))
            {
                if (OpenDocument != null)
                {
                    OpenDocument(this, new FileScriptDocument(selectedpath));
                }
            }
        }

        private void UserControl_Initialized(object sender, EventArgs e)
        {
            foreach (string s in System.IO.Directory.GetLogicalDrives())
            {
                TreeViewItem item = new TreeViewItem();
                item.Header = s;
                item.Tag = s;
                item.FontWeight = FontWeights.Normal;
                item.Items.Add(this.dummyNode);
                item.Expanded += new RoutedEventHandler(folder_Expanded);
                this.foldersItem.Items.Add(item);
            }
        }
    }
}
