/*
 * The base of the readers that tell the editor what an object, a class or a dotted expression
 * is. It keeps the table of known object names and the folders to read class pages from.
 */
using System.Collections.Generic;

namespace Belveza.Forms.Wpf.IDE
{
    public abstract class ObjectInfoResolver
    {
        /// <summary>
        /// Object name to fully qualified class name, such as "System" to "java.lang.System".
        /// </summary>
        protected Dictionary<string, string> m_objectTable = new Dictionary<string, string>();
        public Dictionary<string, string> ObjectTable
        {
            get
            {
                return m_objectTable;
            }
        }

        /// <summary>
        /// The root folders of the class pages, searched in order.
        /// </summary>
        protected List<string> m_inputPaths = new List<string>();
        public List<string> InputPaths
        {
            get
            {
                return m_inputPaths;
            }
        }

        public abstract ObjectInfo ResolveObject(string objName);

        public abstract ObjectInfo ResolveClass(string className);

        public abstract ObjectInfo ResolveExpression(string expression);
    }
}
