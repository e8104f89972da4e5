/*
 * Exception raised when the output file exists and overwriting was not requested.
 */
using System;

namespace PDFTool
{
    class FileAlreadyExistsException : Exception
    {
        public FileAlreadyExistsException(string path) : base(string.Format("File [{0}] already exists. Specify overwrite parameter.", path))
        {

        }
    }
}
