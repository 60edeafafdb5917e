/*
 * The library's example: one window that creates the library's controls and does the caller's
 * part only. The first argument is a Javadoc folder; each further argument name=java.class.Name
 * tells the reader what class an object of the scripts is.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Belveza.Forms.Wpf.IDE;

namespace ScriptEditor
{
    /// <summary>
    /// Program runs the example window; the single JavaDocReader below serves as the editor's
    /// object resolver and is also handed to JavaScriptEnhancements, so the table filled from the
    /// arguments is what completion and parameter info look things up in.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            JavaDocReader reader = new JavaDocReader();
            if (args.Length > 0)
            {
                // Only the first argument is treated as a folder; any further arguments go to the
                // object table instead.
                reader.InputPaths.Add(args[0]);
            }
            for (int index = 1; index < args.Length; index++)
            {
                // For an argument such as th=java.lang.Thread, pair[0] is "th" and pair[1] is
                // "java.lang.Thread"; assigning through the indexer means a repeated name keeps
                // its last class.
                string[] pair = args[index].Split('=');
                reader.ObjectTable[pair[0]] = pair[1];
            }

            CodeEditorControl editor = new CodeEditorControl();
            editor.ObjectResolver = reader;
            new JavaScriptEnhancements(editor, reader);

            FileSystemScriptExplorer explorer = new FileSystemScriptExplorer();
            explorer.Width = 250;
            explorer.ExtensionFilter = new string[] { ".js" };
            // SyntaxEditor is a TextBox, so setting Text raises its OnTextChanged, which gives the
            // document the new snapshot and parse.
            explorer.OpenDocument += (sender, document) => editor.SyntaxEditor.Text = document.ScriptCode;

            CodeEditorStatusBar statusBar = new CodeEditorStatusBar();
            statusBar.scaleSlider.Minimum = 0.5;
            statusBar.scaleSlider.Value = 1;
            // Both axes take the slider value, so 1.5 draws the editor at 150% and 0.5, the
            // minimum, at half size; LayoutTransform also makes the panel lay the editor out again
            // at that size.
            statusBar.ZoomValueChanged += (sender, e) =>
                editor.LayoutTransform = new ScaleTransform(statusBar.scaleSlider.Value, statusBar.scaleSlider.Value);

            FakeTreeControl sampleTree = new FakeTreeControl();
            sampleTree.Width = 150;

            DockPanel panel = new DockPanel();
            DockPanel.SetDock(statusBar, Dock.Bottom);
            DockPanel.SetDock(explorer, Dock.Left);
            DockPanel.SetDock(sampleTree, Dock.Right);
            // DockPanel docks children in the order they are added, so the status bar spans the
            // whole bottom before the explorer and tree take the sides; the editor, added last,
            // fills what is left.
            panel.Children.Add(statusBar);
            panel.Children.Add(explorer);
            panel.Children.Add(sampleTree);
            panel.Children.Add(editor);

            // Run blocks until the window closes, and WPF needs the STAThread attribute on Main.
            new Application().Run(new Window() { Title = "Script editor", Content = panel });
        }
    }
}
