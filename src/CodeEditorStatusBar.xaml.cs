/*
 * Hosts the editor's status bar and turns moves of its zoom slider into a bubbling
 * ZoomValueChanged routed event. The message, token, line, column, character and overwrite panels
 * are public in the markup and are filled in by outside code. The event carries plain
 * RoutedEventArgs, so listeners get no old or new zoom value and must read scaleSlider.Value
 * themselves.
 */
using System.Windows;
using System.Windows.Controls;
using ActiproSoftware.Text;
using ActiproSoftware.Text.Parsing;
using ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt;
using Belveza.Forms.Wpf.IDE.Interfaces;
using System.Windows.Threading;
using ActiproSoftware.Text.Languages.JavaScript;
using ActiproSoftware.Text.Languages.JavaScript.Parsing.Implementation;

namespace Belveza.Forms.Wpf.IDE
{
    /// <summary>
    /// Interaction logic for CodeEditorStatusBar.xaml
    /// </summary>
    public partial class CodeEditorStatusBar : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Registered once for the type with bubble routing, so a handler on any ancestor element,
        /// such as the window that holds the editor, receives zoom changes without needing a
        /// reference to this control.
        /// </summary>
        public static readonly RoutedEvent ZoomValueChangedEvent = EventManager.RegisterRoutedEvent("ZoomValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CodeEditorStatusBar));

        /// <summary>
        /// The accessors keep handlers in the element's routed event store rather than in a
        /// delegate field, which is how RaiseEvent finds them.
        /// </summary>
        public event RoutedEventHandler ZoomValueChanged
        {
            add { AddHandler(ZoomValueChangedEvent, value); }
            remove { RemoveHandler(ZoomValueChangedEvent, value); }
        }

        public CodeEditorStatusBar()
        {
            // Loads the markup and attaches scaleSlider_ValueChanged; the named panels and the
            // slider stay null until this has run.
            InitializeComponent();
        }

        /// <summary>
        /// Runs on every step of the slider value, so a drag raises ZoomValueChanged many times;
        /// RaiseEvent makes the status bar the event's source.
        /// </summary>
        private void scaleSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(CodeEditorStatusBar.ZoomValueChangedEvent);
            RaiseEvent(newEventArgs);
        }
    }
}
