/*
 * Gives the editor its parameter info: after "obj.method(" it finds the method name before the
 * "(" and the object before the ".", and shows the method's signatures from the Javadoc.
 */
using ActiproSoftware.Text;
using ActiproSoftware.Text.Lexing;
using ActiproSoftware.Windows.Controls.SyntaxEditor;
using ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt;

namespace Belveza.Forms.Wpf.IDE
{
    public class JavaScriptParameterInfoProvider : IParameterInfoProvider
    {
        private JavaScriptEnhancements m_enhancements = null;

        public JavaScriptParameterInfoProvider(JavaScriptEnhancements enhancements)
        {
            m_enhancements = enhancements;
        }

        /// <summary>
        /// Reads back from the caret through the "(" for the method name and through the "." for
        /// the object; opens a session when the object resolves and has the method.
        /// </summary>
        public bool RequestSession(EditorView view)
        {
            ITextSnapshotReader reader = view.GetReader();
            reader.ReadCharacterReverseThrough('(');
            IToken methodToken = reader.ReadTokenReverse();
            if (methodToken == null || reader.PeekCharacterReverse() != '.')
            {
                return false;
            }

            string methodName = reader.TokenText;
            reader.ReadCharacterReverseThrough('.');
            IToken token = reader.ReadTokenReverse();
            if (token == null)
            {
                return false;
            }

            ObjectInfo objInfo = m_enhancements.resolveObjectByToken(reader.TokenText, reader, token);
            if (objInfo == null)
            {
                return false;
            }

            m_enhancements.ShowParameters(methodName, objInfo, methodToken.EndOffset);
            return true;
        }
    }
}
