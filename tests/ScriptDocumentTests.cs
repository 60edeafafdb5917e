/*
 * Tests of the script documents: one on disk (job 1) and one in memory (job 2).
 */
using System.IO;
using Xunit;

namespace Belveza.Forms.Wpf.IDE.Tests
{
    public class ScriptDocumentTests
    {
        [Fact]
        public void FileScriptDocumentReadsOnceAndSavesBack()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "var a = 1;");
            FileScriptDocument document = new FileScriptDocument(path);

            Assert.Equal("var a = 1;", document.ScriptCode);
            File.WriteAllText(path, "changed on disk");
            Assert.Equal("var a = 1;", document.ScriptCode);

            document.ScriptCode = "var b = 2;";
            document.Save();
            Assert.Equal("var b = 2;", File.ReadAllText(path));

            File.Delete(path);
            Assert.Throws<FileNotFoundException>(() => new FileScriptDocument(path));
        }

        [Fact]
        public void MemoryScriptDocumentNeverTouchesTheDisk()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            MemoryScriptDocument document = new MemoryScriptDocument();
            document.FileName = path;
            document.ScriptCode = "var a = 1;";

            document.Save();

            Assert.Equal("var a = 1;", document.ScriptCode);
            Assert.False(File.Exists(path));
        }
    }
}
