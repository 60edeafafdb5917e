/*
 * The site a script document belongs to. Script documents only keep it; nothing calls it.
 */
namespace Belveza.Forms.Wpf.IDE.Interfaces
{
    public interface IScriptSite
    {
    }
}
