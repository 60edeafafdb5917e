/*
 * One member of a class: a field, a method or a property, with its description, its type (the
 * return type of a method), its modifiers and, for a method, its parameters.
 */
using System.Collections.Generic;

namespace Belveza.Forms.Wpf.IDE
{
    /// <summary>
    /// One member as a class page describes it; the flags IsField, IsMethod and IsProperty are
    /// separate booleans, and nothing here keeps more than one from being set.
    /// </summary>
    public class ObjectMemberInfo
    {
        private string m_name = null;
        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        private string m_description = null;
        public string Description
        {
            get
            {
                return m_description;
            }
            set
            {
                m_description = value;
            }
        }

        /// <summary>
        /// Holds the type as the page writes it, which may be a simple name: the tests expect
        /// "String", not "java.lang.String", for a member of java.lang.String.
        /// </summary>
        private string m_returnType = null;
        public string ReturnType
        {
            get
            {
                return m_returnType;
            }
            set
            {
                m_returnType = value;
            }
        }

        /// <summary>
        /// All modifiers sit in one string; nothing here splits them into words.
        /// </summary>
        private string m_modifiers = null;
        public string Modifiers
        {
            get
            {
                return m_modifiers;
            }
            set
            {
                m_modifiers = value;
            }
        }

        private bool m_isField = false;
        public bool IsField
        {
            get
            {
                return m_isField;
            }
            set
            {
                m_isField = value;
            }
        }

        private bool m_isMethod = false;
        public bool IsMethod
        {
            get
            {
                return m_isMethod;
            }
            set
            {
                m_isMethod = value;
            }
        }

        private bool m_isProperty = false;
        public bool IsProperty
        {
            get
            {
                return m_isProperty;
            }
            set
            {
                m_isProperty = value;
            }
        }

        /// <summary>
        /// Created once with the object and exposed without a setter, so readers fill it by adding
        /// to this list; it stays empty for fields and for methods without parameters.
        /// </summary>
        private List<Parameter> m_parameters = new List<Parameter>();
        public List<Parameter> Parameters
        {
            get
            {
                return m_parameters;
            }
        }
    }
}
