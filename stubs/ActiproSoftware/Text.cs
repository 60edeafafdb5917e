/*
 * Stand-in for the code editor control, which no package registry serves: its text types. A
 * document keeps the editor's language and the parse of the last text that parsed; a snapshot is
 * the text at one moment, and its reader walks back from an offset over characters and tokens.
 */
using System;
using System.Collections.Generic;
using ActiproSoftware.Text.Languages.JavaScript.Parsing.Implementation;
using ActiproSoftware.Text.Lexing;
using ActiproSoftware.Text.Parsing;

namespace ActiproSoftware.Text
{
    /// <summary>
    /// Keeps the services that the editor asks for by their type.
    /// </summary>
    public class SyntaxLanguage
    {
        private Dictionary<Type, object> m_services = new Dictionary<Type, object>();

        public void RegisterService<T>(T service)
        {
            m_services[typeof(T)] = service;
        }

        public T GetService<T>()
        {
            object service = null;
            m_services.TryGetValue(typeof(T), out service);
            return (T)service;
        }
    }

    public class EditorDocument
    {
        private SyntaxLanguage m_language = new SyntaxLanguage();
        public SyntaxLanguage Language
        {
            get
            {
                return m_language;
            }
        }

        private IParseData m_parseData = JavaScriptParseData.Parse(string.Empty);
        public IParseData ParseData
        {
            get
            {
                return m_parseData;
            }
        }

        private TextSnapshot m_currentSnapshot = new TextSnapshot(string.Empty);
        public TextSnapshot CurrentSnapshot
        {
            get
            {
                return m_currentSnapshot;
            }
        }

        /// <summary>
        /// Takes the editor's new text, and its parse where the text parses; text being typed
        /// seldom parses, so the parse of the last text that did is kept.
        /// </summary>
        internal void SetText(string text)
        {
            m_currentSnapshot = new TextSnapshot(text);
            m_parseData = JavaScriptParseData.Parse(text) ?? m_parseData;
        }
    }

    public class TextSnapshot
    {
        private string m_text = null;

        public TextSnapshot(string text)
        {
            m_text = text;
        }

        public string GetSubstring(int offset, int length)
        {
            return m_text.Substring(offset, length);
        }

        public ITextSnapshotReader GetReader(int offset)
        {
            return new TextSnapshotReader(m_text, offset);
        }
    }

    public interface ITextSnapshotReader
    {
        string TokenText { get; }

        char PeekCharacterReverse();

        bool ReadCharacterReverseThrough(char ch);

        IToken ReadTokenReverse();
    }

    /// <summary>
    /// Reads backward from an offset: a token is an identifier, or any other single character.
    /// </summary>
    internal class TextSnapshotReader : ITextSnapshotReader
    {
        private string m_text = null;
        private int m_offset = 0;

        public TextSnapshotReader(string text, int offset)
        {
            m_text = text;
            m_offset = offset;
        }

        private string m_tokenText = null;
        public string TokenText
        {
            get
            {
                return m_tokenText;
            }
        }

        /// <summary>
        /// The character before the offset, or '\0' at the start of the text.
        /// </summary>
        public char PeekCharacterReverse()
        {
            return m_offset > 0 ? m_text[m_offset - 1] : '\0';
        }

        /// <summary>
        /// Moves back until it has passed the character, or to the start of the text.
        /// </summary>
        public bool ReadCharacterReverseThrough(char ch)
        {
            while (m_offset > 0)
            {
                m_offset--;
                if (m_text[m_offset] == ch)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the token before the offset into TokenText; gives null at the start of the text.
        /// </summary>
        public IToken ReadTokenReverse()
        {
            m_tokenText = null;
            if (m_offset == 0)
                return null;

            int endOffset = m_offset;
            if (isIdentifierPart(m_text[m_offset - 1]))
            {
                while (m_offset > 0 && isIdentifierPart(m_text[m_offset - 1]))
                    m_offset--;
            }
            else
            {
                m_offset--;
            }
            m_tokenText = m_text.Substring(m_offset, endOffset - m_offset);
            return new Token(endOffset);
        }

        private static bool isIdentifierPart(char ch)
        {
            return char.IsLetterOrDigit(ch) || ch == '_' || ch == '$';
        }
    }

    /// <summary>
    /// A place in the text, given by its offset.
    /// </summary>
    public class TextRange
    {
        public TextRange(int offset)
        {
            m_startOffset = offset;
        }

        private int m_startOffset = 0;
        public int StartOffset
        {
            get
            {
                return m_startOffset;
            }
        }
    }
}

namespace ActiproSoftware.Text.Lexing
{
    /// <summary>
    /// A token that a reader has read; EndOffset is where it ends in the text.
    /// </summary>
    public interface IToken
    {
        int EndOffset { get; }
    }

    internal class Token : IToken
    {
        public Token(int endOffset)
        {
            m_endOffset = endOffset;
        }

        private int m_endOffset = 0;
        public int EndOffset
        {
            get
            {
                return m_endOffset;
            }
        }
    }
}

namespace ActiproSoftware.Text.Parsing
{
    /// <summary>
    /// What a language's parser made of the document's text.
    /// </summary>
    public interface IParseData
    {
    }
}
