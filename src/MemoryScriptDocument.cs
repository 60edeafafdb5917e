/*
 * Keeps a script document only in memory: the file name, script code and site are plain stored
 * values that are never read from or written to disk. CompareTo orders documents in memory by
 * file name, ignoring case, after every other kind of document, and Save does nothing.
 */
using Belveza.Forms.Wpf.IDE.Interfaces;

namespace Belveza.Forms.Wpf.IDE
{
    public class MemoryScriptDocument : IScriptDocument
    {
        public MemoryScriptDocument()
        { }

        private string m_fileName = null;
        public string FileName
        {
            get
            {
                return m_fileName;
            }
            set
            {
                m_fileName = value;
            }
        }

        private string m_scriptCode = null;
        public string ScriptCode
        {
            get
            {
                return m_scriptCode;
            }
            set
            {
                m_scriptCode = value;
            }
        }

        private IScriptSite m_scriptSite = null;
        public IScriptSite ScriptSite
        {
            get
            {
                return m_scriptSite;
            }
            set
            {
                m_scriptSite = value;
            }
        }

        /// <summary>
        /// Orders another document in memory by file name, ignoring case; null and every other
        /// kind of document, such as a FileScriptDocument, sort before this one.
        /// </summary>
        public int CompareTo(IScriptDocument other)
        {
            int result = 1;
            if (other is MemoryScriptDocument)
            {
                result = string.Compare(this.FileName, other.FileName, true);
            }

            return result;
        }

        /// <summary>
        /// Has no body, so the script code exists only as long as this object does.
        /// </summary>
        public void Save()
        {
        }
    }

}
