/*
 * The contract of a script document: its file name, its script code, the site it belongs to, a
 * way to save it, and an order among documents.
 */
using System;

namespace Belveza.Forms.Wpf.IDE.Interfaces
{
    public interface IScriptDocument : IComparable<IScriptDocument>
    {
        string FileName { get; set; }

        string ScriptCode { get; set; }

        IScriptSite ScriptSite { get; set; }

        /// <summary>
        /// Stores the script code wherever the document keeps it.
        /// </summary>
        void Save();
    }
}
