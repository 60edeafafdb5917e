/*
 * Hosts the code editor: one SyntaxEditor filling the control, and the object resolver that tells
 * the editor's completion what the objects in a script are.
 */
using ActiproSoftware.Windows.Controls.SyntaxEditor;

namespace Belveza.Forms.Wpf.IDE
{
    /// <summary>
    /// Interaction logic for CodeEditorControl.xaml
    /// </summary>
    public partial class CodeEditorControl : System.Windows.Controls.UserControl
    {
        public CodeEditorControl()
        {
            InitializeComponent();
        }

        public SyntaxEditor SyntaxEditor
        {
            get
            {
                return syntaxEditor;
            }
        }

        private ObjectInfoResolver m_objectResolver = null;
        public ObjectInfoResolver ObjectResolver
        {
            get
            {
                return m_objectResolver;
            }
            set
            {
                m_objectResolver = value;
            }
        }
    }
}
