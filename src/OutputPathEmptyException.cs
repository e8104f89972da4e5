/*
 * Exception raised when no output file path was given.
 */
using System;

namespace PDFTool
{
    class OutputPathEmptyException : Exception
    {
        public OutputPathEmptyException() : base("Please specify output file.")
        {

        }
    }
}
