/*
 * Keeps a script document only in memory: the file name, script code and site are plain stored
 * values that are never read from or written to disk. CompareTo returns -1 for every argument,
 * including this same instance, and Save does nothing.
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
        /// Returns -1 whatever the argument is, including null or a FileScriptDocument, so this
        /// document always sorts before the one it is compared with.
        /// </summary>
        public int CompareTo(IScriptDocument other)
        {
            return -1;
        }

        /// <summary>
        /// Has no body, so the script code exists only as long as this object does.
        /// </summary>
        public void Save()
        {
        }
    }

}
