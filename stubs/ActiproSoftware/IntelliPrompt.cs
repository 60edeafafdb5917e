/*
 * Stand-in for the code editor control's pop-ups, which no package registry serves. A session
 * shows its items' text in a plain Popup at the editor; it neither matches nor commits.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ActiproSoftware.Text;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt
{
    /// <summary>
    /// Opens a parameter info session in the view, when the text before the caret calls for one.
    /// </summary>
    public interface IParameterInfoProvider
    {
        bool RequestSession(EditorView view);
    }

    [Flags]
    public enum CompletionMatchOptions
    {
        None = 0,
        IsCaseInsensitive = 1,
        UseAcronyms = 2,
        UseShorthand = 4,
        RequiresExact = 8
    }

    public enum CommonImage
    {
        Field,
        Method,
        Property
    }
}

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt.Implementation
{
    /// <summary>
    /// Holds HTML content; Text is what it reads as, tags dropped and line breaks kept.
    /// </summary>
    public class HtmlContentProvider
    {
        public HtmlContentProvider(string html)
        {
            m_html = html;
        }

        private string m_html = null;
        public string Text
        {
            get
            {
                return WebUtility.HtmlDecode(Regex.Replace(m_html.Replace("<br/>", "\n"), "<[^>]*>", string.Empty));
            }
        }
    }

    /// <summary>
    /// Names a common image; the stand-in has no art, so nothing is drawn.
    /// </summary>
    public class CommonImageSourceProvider
    {
        public CommonImageSourceProvider(CommonImage image)
        {
        }
    }

    public class CompletionItem
    {
        public CompletionItem(string text, CommonImageSourceProvider imageSourceProvider, HtmlContentProvider descriptionProvider)
        {
            m_text = text;
        }

        private string m_text = null;
        public string Text
        {
            get
            {
                return m_text;
            }
        }
    }

    public class SignatureItem
    {
        public SignatureItem(HtmlContentProvider contentProvider)
        {
            m_contentProvider = contentProvider;
        }

        private HtmlContentProvider m_contentProvider = null;
        public HtmlContentProvider ContentProvider
        {
            get
            {
                return m_contentProvider;
            }
        }
    }

    /// <summary>
    /// Shows a list of texts in a Popup below the given offset of the editor.
    /// </summary>
    public abstract class IntelliPromptSession<T>
    {
        private List<T> m_items = new List<T>();
        public List<T> Items
        {
            get
            {
                return m_items;
            }
        }

        protected void Open(EditorView view, int offset, IEnumerable<string> texts, int selectedIndex)
        {
            SyntaxEditor editor = view.SyntaxEditor;
            ListBox list = new ListBox();
            foreach (string text in texts)
                list.Items.Add(text);
            list.SelectedIndex = selectedIndex;

            Popup popup = new Popup();
            popup.Child = list;
            popup.PlacementTarget = editor;
            popup.PlacementRectangle = editor.GetRectFromCharacterIndex(offset);
            popup.Placement = PlacementMode.Bottom;
            popup.StaysOpen = false;
            popup.IsOpen = true;
        }
    }

    public class CompletionSession : IntelliPromptSession<CompletionItem>
    {
        public bool CanCommitWithoutPopup { get; set; }

        public bool CanHighlightMatchedText { get; set; }

        public CompletionMatchOptions MatchOptions { get; set; }

        /// <summary>
        /// Shows the items' text at the caret.
        /// </summary>
        public void Open(EditorView view)
        {
            Open(view, view.SyntaxEditor.CaretIndex, Items.ConvertAll(item => item.Text), -1);
        }
    }

    public class ParameterInfoSession : IntelliPromptSession<SignatureItem>
    {
        public SignatureItem Selection { get; set; }

        /// <summary>
        /// Shows the signatures at the range, the selected one highlighted.
        /// </summary>
        public void Open(EditorView view, TextRange range)
        {
            Open(view, range.StartOffset, Items.ConvertAll(item => item.ContentProvider.Text), Items.IndexOf(Selection));
        }
    }
}
