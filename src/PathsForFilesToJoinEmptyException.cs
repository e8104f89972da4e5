/*
 * Exception raised when the list of files to join is empty.
 */
using System;

namespace PDFTool
{
    class PathsForFilesToJoinEmptyException : Exception
    {
        public PathsForFilesToJoinEmptyException() : base("Please specify files to join.")
        {

        }
    }
}
