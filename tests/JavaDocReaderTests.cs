/*
 * Tests of the Javadoc reader on small class pages laid out where ResolveClass looks.
 */
using System.IO;
using Xunit;

namespace Belveza.Forms.Wpf.IDE.Tests
{
    /// <summary>
    /// Each test builds its own reader over a fresh copy of the pages, so tests share no files or
    /// reader state.
    /// </summary>
    public class JavaDocReaderTests
    {
        /// <summary>
        /// A reader whose only input path holds the test pages, each laid out from its class name,
        /// with "th" a java.lang.Thread and "String" the class java.lang.String.
        /// </summary>
        private static JavaDocReader createReader()
        {
            // A random folder name under the temp path keeps one run's copied pages apart from
            // another's.
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            foreach (string page in Directory.GetFiles(Path.Combine(System.AppContext.BaseDirectory, "Data")))
            {
                // A page named java.lang.String.html becomes java\lang\String.html under root, the
                // class name's dots turned into folders.
                string fileName = Path.Combine(root, Path.GetFileNameWithoutExtension(page).Replace(".", "\\") + ".html");
                Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                File.Copy(page, fileName);
            }

            JavaDocReader reader = new JavaDocReader();
            reader.InputPaths.Add(root);
            reader.ObjectTable["th"] = "java.lang.Thread";
            // Mapping "String" to its own class lets an expression begin with a class name, as
            // StaticMemberResolvesToItsType relies on.
            reader.ObjectTable["String"] = "java.lang.String";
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
            // The index relies on member order in the Thread test page; reordering that page
            // breaks these assertions.
            ObjectMemberInfo join = thread.Members[1];
            Assert.True(join.IsMethod);
            Assert.Equal("join", join.Name);
            Assert.Equal("int", join.Parameters[1].ParameterType);
            Assert.Equal("nanos", join.Parameters[1].Name);

            ObjectMemberInfo field = reader.ResolveClass("java.lang.String").Members[0];
            Assert.True(field.IsField);
            Assert.Equal("CASE_INSENSITIVE_ORDER", field.Name);
            Assert.Equal("A Comparator that orders String objects.", field.Description);

            // Expects each call in the chain to resolve through its member's type, ending at
            // java.lang.String.
            Assert.Equal("java.lang.String", reader.ResolveExpression("th.getName().trim()").ClassName);
            // Expects null, not an exception, when the expression's result cannot be resolved; an
            // unknown object name gets the same treatment.
            Assert.Null(reader.ResolveExpression("th.getId()"));
            Assert.Null(reader.ResolveObject("nobody"));
        }

        [Fact]
        public void StaticMemberResolvesToItsType()
        {
            JavaDocReader reader = createReader();

            Assert.Equal("String", reader.ResolveClass("java.lang.String").Members[2].ReturnType);
            Assert.Equal("java.lang.String", reader.ResolveExpression("String.valueOf(x)").ClassName);
        }

        [Fact]
        public void PageWithoutMemberTablesHasNoMembers()
        {
            // A page without member tables still resolves to a class, with its name set and no
            // members.
            ObjectInfo serializable = createReader().ResolveClass("java.io.Serializable");

            Assert.Equal("java.io.Serializable", serializable.ClassName);
            Assert.Empty(serializable.Members);
        }
    }
}
