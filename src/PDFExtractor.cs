using iTextSharp.text;
using iTextSharp.text.pdf;

using System;
using System.IO;

namespace PDFTool
{
    public class PDFExtractor
    {
        /// <summary>
        /// Writes only page pageNumber of the source into outputPdfPath; iTextSharp numbers pages
        /// from 1. An existing output file is replaced, since FileMode.Create truncates it.
        /// </summary>
        public void ExtractPage(string sourcePdfPath, string outputPdfPath, int pageNumber)
        {
            PdfReader reader = null;
            Document outputDocument = null;
            PdfCopy pdfCopyProvider = null;
            PdfImportedPage importedPage = null;

            try
            {

                // Initialize a new PdfReader instance with the contents of the source Pdf file:
                reader = new PdfReader(sourcePdfPath);

                outputDocument = new Document();

                // Initialize an instance of the PdfCopy class with the output
                // document and an output file stream, which is released even when a call throws:
                using var outputStream = new FileStream(outputPdfPath, FileMode.Create);
                pdfCopyProvider = new PdfCopy(outputDocument, outputStream);

                // The document must be open before any page can be added to the copy.
                outputDocument.Open();

                // Add a copy of the requested page to the output file:
                importedPage = pdfCopyProvider.GetImportedPage(reader, pageNumber);
                pdfCopyProvider.AddPage(importedPage);
                outputDocument.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }
    }
}
