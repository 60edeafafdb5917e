/*
 * Tests of the script documents: one on disk and one in memory.
 */
using System.Collections.Generic;
using System.IO;
using Belveza.Forms.Wpf.IDE.Interfaces;
using Xunit;

namespace Belveza.Forms.Wpf.IDE.Tests
{
    /// <summary>
    /// Each test makes its own files under the temp folder, so the tests share no state and can run
    /// in any order.
    /// </summary>
    public class ScriptDocumentTests
    {
        [Fact]
        public void FileScriptDocumentReadsOnceAndSavesBack()
        {
            // GetTempFileName creates an empty file, so the path already exists before the script
            // text is written into it.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "var a = 1;");
            FileScriptDocument document = new FileScriptDocument(path);

            Assert.Equal("var a = 1;", document.ScriptCode);
            // Once ScriptCode has been read, the document keeps that text, so a later change on
            // disk must not show through.
            File.WriteAllText(path, "changed on disk");
            Assert.Equal("var a = 1;", document.ScriptCode);

            document.ScriptCode = "var b = 2;";
            document.Save();
            Assert.Equal("var b = 2;", File.ReadAllText(path));

            File.Delete(path);
            // Construction checks the file, so a deleted path throws FileNotFoundException at
            // once.
            Assert.Throws<FileNotFoundException>(() => new FileScriptDocument(path));
        }

        [Fact]
        public void FileScriptDocumentsOrderByNameIgnoringCase()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            List<IScriptDocument> documents = new List<IScriptDocument>();
            foreach (string name in new string[] { "b.js", "A.js", "c.js" })
            {
                File.WriteAllText(Path.Combine(folder, name), name);
                documents.Add(new FileScriptDocument(Path.Combine(folder, name)));
            }

            // Sort relies on the documents' own CompareTo; with "b.js", "A.js" and "c.js" it must
            // give A, b, c.
            documents.Sort();

            Assert.Equal(new string[] { "A.js", "b.js", "c.js" }, documents.ConvertAll(d => Path.GetFileName(d.FileName)));
            // A file document compares as -1 against an in-memory one, so file documents sort
            // ahead of memory documents.
            Assert.Equal(-1, documents[2].CompareTo(new MemoryScriptDocument()));
        }

        [Fact]
        public void SavingAnUnreadFileScriptDocumentKeepsItsText()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "var a = 1;");

            // Saving before ScriptCode is ever read must write back the file's own text, not an
            // empty string.
            new FileScriptDocument(path).Save();

            Assert.Equal("var a = 1;", File.ReadAllText(path));
        }

        [Fact]
        public void MemoryScriptDocumentNeverTouchesTheDisk()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            MemoryScriptDocument document = new MemoryScriptDocument();
            // The path does not exist, and the final assertion checks that Save never creates it.
            document.FileName = path;
            document.ScriptCode = "var a = 1;";

            document.Save();

            Assert.Equal("var a = 1;", document.ScriptCode);
            Assert.False(File.Exists(path));
        }
    }
}
