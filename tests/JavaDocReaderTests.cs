/*
 * Tests of the Javadoc reader (job 3) on small class pages laid out where ResolveClass looks.
 */
using System.IO;
using Xunit;

namespace Belveza.Forms.Wpf.IDE.Tests
{
    public class JavaDocReaderTests
    {
        /// <summary>
        /// A reader whose only input path holds the test pages, with "th" a java.lang.Thread.
        /// </summary>
        private static JavaDocReader createReader()
        {
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            foreach (string className in new string[] { "Thread", "String" })
            {
                string fileName = Path.Combine(root, "java\\lang\\" + className + ".html");
                Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                File.Copy(Path.Combine(System.AppContext.BaseDirectory, "Data", className + ".html"), fileName);
            }

            JavaDocReader reader = new JavaDocReader();
            reader.InputPaths.Add(root);
            reader.ObjectTable["th"] = "java.lang.Thread";
            return reader;
        }

        [Fact]
        public void ReadsPagesAndResolvesObjectsAndExpressions()
        {
            JavaDocReader reader = createReader();

            ObjectInfo thread = reader.ResolveObject("th");
            Assert.Equal("java.lang.Thread", thread.ClassName);
            Assert.Equal("Thread", thread.Name);
            Assert.Equal("java.lang.Object", thread.BaseClassName);
            ObjectMemberInfo join = thread.Members[1];
            Assert.True(join.IsMethod);
            Assert.Equal("join", join.Name);
            Assert.Equal("int", join.Parameters[1].ParameterType);
            Assert.Equal("nanos", join.Parameters[1].Name);

            ObjectMemberInfo field = reader.ResolveClass("java.lang.String").Members[0];
            Assert.True(field.IsField);
            Assert.Equal("CASE_INSENSITIVE_ORDER", field.Name);
            Assert.Equal("A Comparator that orders String objects.", field.Description);

            Assert.Equal("java.lang.String", reader.ResolveExpression("th.getName().trim()").ClassName);
            Assert.Null(reader.ResolveExpression("th.getId()"));
            Assert.Null(reader.ResolveObject("nobody"));
        }
    }
}
