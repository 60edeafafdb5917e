/*
 * Stand-in for the code editor control, which no package registry serves: a TextBox that keeps
 * a document, tells listeners the text each change typed, gives readers at the caret, and asks
 * the language's parameter info provider for a session when "(" is typed.
 */
using System;
using System.Windows.Controls;
using ActiproSoftware.Text;
using ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor
{
    public class SyntaxEditor : TextBox
    {
        public SyntaxEditor()
        {
            AcceptsReturn = true;
            AcceptsTab = true;
            m_activeView = new EditorView(this);
        }

        public event EventHandler<EditorSnapshotChangedEventArgs> DocumentTextChanged;

        private EditorDocument m_document = new EditorDocument();
        public EditorDocument Document
        {
            get
            {
                return m_document;
            }
        }

        private EditorView m_activeView = null;
        public EditorView ActiveView
        {
            get
            {
                return m_activeView;
            }
        }

        /// <summary>
        /// Hands the new text to the document, then raises DocumentTextChanged once for each
        /// change with the text it inserted.
        /// </summary>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            m_document.SetText(Text);
            foreach (TextChange change in e.Changes)
            {
                string typedText = Text.Substring(change.Offset, change.AddedLength);
                if (DocumentTextChanged != null)
                    DocumentTextChanged(this, new EditorSnapshotChangedEventArgs(typedText));

                IParameterInfoProvider provider = m_document.Language.GetService<IParameterInfoProvider>();
                if (typedText == "(" && provider != null)
                    provider.RequestSession(m_activeView);
            }
        }
    }

    /// <summary>
    /// The view of the editor that has the caret.
    /// </summary>
    public class EditorView
    {
        public EditorView(SyntaxEditor syntaxEditor)
        {
            m_syntaxEditor = syntaxEditor;
        }

        private SyntaxEditor m_syntaxEditor = null;
        public SyntaxEditor SyntaxEditor
        {
            get
            {
                return m_syntaxEditor;
            }
        }

        /// <summary>
        /// A reader of the current text, at the caret.
        /// </summary>
        public ITextSnapshotReader GetReader()
        {
            return m_syntaxEditor.Document.CurrentSnapshot.GetReader(m_syntaxEditor.CaretIndex);
        }
    }

    public class EditorSnapshotChangedEventArgs : EventArgs
    {
        public EditorSnapshotChangedEventArgs(string typedText)
        {
            m_typedText = typedText;
        }

        private string m_typedText = null;
        public string TypedText
        {
            get
            {
                return m_typedText;
            }
        }
    }
}
