/*
 * One parameter of a method: its name and its type as the class page writes it.
 */
namespace Belveza.Forms.Wpf.IDE
{
    public class Parameter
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

        private string m_parameterType = null;
        public string ParameterType
        {
            get
            {
                return m_parameterType;
            }
            set
            {
                m_parameterType = value;
            }
        }
    }
}
