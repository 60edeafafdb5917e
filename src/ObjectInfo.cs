/*
 * What is known of a class: its fully qualified name, its base class and its members.
 */
using System.Collections.Generic;

namespace Belveza.Forms.Wpf.IDE
{
    public class ObjectInfo
    {
        private string m_className = null;
        public string ClassName
        {
            get
            {
                return m_className;
            }
            set
            {
                m_className = value;
            }
        }

        /// <summary>
        /// The simple name of the class: ClassName after its last dot.
        /// </summary>
        public string Name
        {
            get
            {
                return m_className == null ? null : m_className.Substring(m_className.LastIndexOf('.') + 1);
            }
        }

        private string m_baseClassName = null;
        public string BaseClassName
        {
            get
            {
                return m_baseClassName;
            }
            set
            {
                m_baseClassName = value;
            }
        }

        private List<ObjectMemberInfo> m_members = new List<ObjectMemberInfo>();
        public List<ObjectMemberInfo> Members
        {
            get
            {
                return m_members;
            }
        }
    }
}
