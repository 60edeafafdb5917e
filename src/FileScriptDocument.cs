/*
 * Ties a script document to a file on disk. The constructor requires the file to exist, ScriptCode
 * reads the text on first access and caches it, and Save writes the text back to the current
 * FileName. Only another FileScriptDocument is ordered, by a case-insensitive comparison
 * of file names.
 */
using System.IO;

namespace Belveza.Forms.Wpf.IDE
{
    public class FileScriptDocument : Belveza.Forms.Wpf.IDE.Interfaces.IScriptDocument
    {
        public FileScriptDocument(string fileName)
        {
            // Existence is checked only here; changing FileName later or deleting the file means
            // the read in ScriptCode can still throw.
            if (!File.Exists(fileName))
                throw new FileNotFoundException(fileName);

            m_fileName = fileName;
        }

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
                // Null means not yet loaded. Setting ScriptCode to null makes the next read reload
                // from disk, and changing FileName before the first read loads the new path.
                if (m_scriptCode == null)
                {
                    m_scriptCode = File.ReadAllText(m_fileName);
                }

                return m_scriptCode;
            }
            set
            {
                m_scriptCode = value;
            }
        }

        private Belveza.Forms.Wpf.IDE.Interfaces.IScriptSite m_scriptSite = null;
        public Belveza.Forms.Wpf.IDE.Interfaces.IScriptSite ScriptSite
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

        public int CompareTo(Belveza.Forms.Wpf.IDE.Interfaces.IScriptDocument other)
        {
            int result = -1;

            // Other kinds of document give -1; documents on disk order by file name ascending,
            // ignoring case.
            if (other is FileScriptDocument)
            {
                result = string.Compare(this.FileName, other.FileName, true);
            }

            return result;
        }

        public void Save()
        {
            // Writes the text over the file named by m_fileName, which is no longer the
            // constructor's path if FileName has been reassigned. Text never read is read first,
            // so saving an unread document leaves the file as it was.
            System.IO.File.WriteAllText(m_fileName, ScriptCode);
        }
    }

}
