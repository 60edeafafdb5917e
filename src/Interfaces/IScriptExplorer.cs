/*
 * The contract of a script explorer: it raises OpenDocument with the document the user picked.
 */
namespace Belveza.Forms.Wpf.IDE.Interfaces
{
    /// <summary>
    /// Handles a script document handed on by a script explorer.
    /// </summary>
    public delegate void ScriptDocumentEventHandler(object sender, IScriptDocument document);

    public interface IScriptExplorer
    {
        event ScriptDocumentEventHandler OpenDocument;
    }
}
