using iTextSharp.text;
using iTextSharp.text.pdf;

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Xunit;

namespace PDFTool.Tests
{
    public class PDFToolTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder, and
        /// Dispose removes it with everything in it.
        /// </summary>
        private readonly string folder = Directory.CreateTempSubdirectory("pdftool").FullName;

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Writes a PDF into the test's folder with one paragraph a page, holding that page's text.
        /// </summary>
        private string MakePdf(string name, params string[] pageTexts)
        {
            var path = Path.Combine(folder, name);
            var document = new Document();
            using var stream = new FileStream(path, FileMode.Create);
            PdfWriter.GetInstance(document, stream);
            document.Open();
            foreach (var text in pageTexts)
            {
                // iText ignores NewPage on a still-empty page, so no blank first page appears.
                document.NewPage();
                document.Add(new Paragraph(text));
            }
            document.Close();
            return path;
        }

        /// <summary>
        /// Asserts that the PDF at path has exactly the given pages, told apart by their text.
        /// </summary>
        private static void AssertPages(string path, params string[] pageTexts)
        {
            var reader = new PdfReader(path);
            Assert.Equal(pageTexts.Length, reader.NumberOfPages);
            for (var i = 0; i < pageTexts.Length; i++)
            {
                // Page content streams carry the paragraph text as a literal string in
                // parentheses, so "(A1)" marks its page without matching "(A12)". Latin1 maps each
                // byte to one character.
                Assert.Contains("(" + pageTexts[i] + ")", Encoding.Latin1.GetString(reader.GetPageContent(i + 1)));
            }
            reader.Close();
        }

        [Fact]
        public void JoinManyPdfs_AppendsEveryPageInListOrder()
        {
            var output = Path.Combine(folder, "joined.pdf");

            // b.pdf comes before a.pdf, so the result must follow the list order, not file names.
            new PDFJoiner().JoinManyPdfs(new List<string> { MakePdf("b.pdf", "B1", "B2"), MakePdf("a.pdf", "A1", "A2", "A3") }, output);

            AssertPages(output, "B1", "B2", "A1", "A2", "A3");
        }

        [Fact]
        public void JoinManyPdfs_SkipsMissingNonPdfAndUnreadableInputs()
        {
            var output = Path.Combine(folder, "joined.pdf");
            var text = Path.Combine(folder, "notes.txt");
            File.WriteAllText(text, "not a pdf");
            var broken = Path.Combine(folder, "broken.pdf");
            File.WriteAllText(broken, "not a pdf either");
            var paths = new List<string>
            {
                MakePdf("a.pdf", "A1"),
                Path.Combine(folder, "missing.pdf"),
                text,
                broken,
                MakePdf("upper.PDF", "U1", "U2"),
            };

            new PDFJoiner().JoinManyPdfs(paths, output);

            AssertPages(output, "A1", "U1", "U2");

            // With every input skipped the call fails, and the output file is released all the same.
            var empty = Path.Combine(folder, "empty.pdf");
            Assert.ThrowsAny<Exception>(() => new PDFJoiner().JoinManyPdfs(new List<string> { text, broken }, empty));
            // Opening with FileShare.None throws if the joiner still holds a handle on the output.
            File.Open(empty, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }

        [Fact]
        public void JoinManyPdfs_RefusesEmptyListEmptyOutputAndExistingOutputUnlessOverwrite()
        {
            var joiner = new PDFJoiner();
            var inputs = new List<string> { MakePdf("a.pdf", "A1", "A2") };
            var output = MakePdf("existing.pdf", "E1");
            var before = File.ReadAllBytes(output);

            Assert.Throws<PathsForFilesToJoinEmptyException>(() => joiner.JoinManyPdfs(new List<string>(), Path.Combine(folder, "new.pdf")));
            // Whitespace alone counts as an empty output path.
            Assert.Throws<OutputPathEmptyException>(() => joiner.JoinManyPdfs(inputs, " "));
            Assert.Throws<FileAlreadyExistsException>(() => joiner.JoinManyPdfs(inputs, output));
            // Unchanged bytes show the refusal happens before anything is written.
            Assert.Equal(before, File.ReadAllBytes(output));

            joiner.JoinManyPdfs(inputs, output, overwrite: true);

            AssertPages(output, "A1", "A2");
        }

        [Fact]
        public void ExtractPage_WritesOnlyThatPageOverAnExistingFile()
        {
            // The output already exists with two pages, and ExtractPage replaces it without an
            // overwrite flag.
            var output = MakePdf("page.pdf", "E1", "E2");

            new PDFExtractor().ExtractPage(MakePdf("a.pdf", "A1", "A2", "A3"), output, 2);

            AssertPages(output, "A2");

            // A page out of range fails, and the output file is released all the same.
            Assert.ThrowsAny<Exception>(() => new PDFExtractor().ExtractPage(MakePdf("b.pdf", "B1"), output, 2));
            File.Open(output, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }
    }
}
