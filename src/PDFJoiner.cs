/*
 * Merges several PDF files into one output file. JoinManyPdfs checks its arguments, opens a
 * PdfCopy on the output stream, and appends every page of each usable input in list order. The
 * document must be opened before any page is added and closed at the end to finish the file.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;

using System;
using System.Collections.Generic;
using System.IO;

namespace PDFTool
{
    public class PDFJoiner
    {
        public void JoinManyPdfs(
            List<string> pathsForFilesToJoin,
            string outputPath,
            bool overwrite = false)
        {
            if (pathsForFilesToJoin.Count == 0)
                throw new PathsForFilesToJoinEmptyException();

            if (string.IsNullOrWhiteSpace(outputPath))
                throw new OutputPathEmptyException();

            // The error message tells the caller to pass overwrite as true.
            if (File.Exists(outputPath) && !overwrite)
                throw new FileAlreadyExistsException(outputPath);

            var doc = new Document();

            // When this runs, overwrite is already known to be true, because the earlier check
            // throws when it is false.
            if (File.Exists(outputPath))
                if (overwrite)
                    File.Delete(outputPath);

            // Disposed when the call ends, so the output file is released even when closing the document
            // throws because no page was added.
            using var outputStream = new FileStream(outputPath, FileMode.Create);
            var writer = new PdfCopy(
                doc,
                outputStream);

            doc.Open();

            foreach (var item in pathsForFilesToJoin)
            {
                // The extension check ignores case, so ".pdf" and ".Pdf" both match. Missing paths
                // and other file types are skipped without any error.
                if (File.Exists(item) && new FileInfo(item).Extension.ToUpper() == ".PDF")
                {
                    PdfReader reader = null;
                    try
                    {
                        reader = new PdfReader(item);
                        // iText numbers pages from 1, so a three-page file adds pages 1, 2 and 3.
                        // If a file fails partway through, the pages already added stay in the
                        // output.
                        for (var i = 0; i < reader.NumberOfPages; i++)
                        {
                            writer.AddPage(writer.GetImportedPage(reader, i + 1));
                        }
                    }
                    catch (Exception)
                    {
                        // Skip this files which have some issues!
                    }
                    finally
                    {
                        if (reader != null)
                        {
                            // The copy releases what it holds from this reader before the reader
                            // is closed.
                            writer.FreeReader(reader);
                            reader.Close();
                        }
                    }
                }
            }

            doc.Close();
        }
    }
}
