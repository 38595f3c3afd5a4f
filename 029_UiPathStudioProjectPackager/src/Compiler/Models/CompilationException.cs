/*
 * Exception type for compilation failures, with the three usual constructors: none, a message, or
 * a message and an inner exception.
 */
using System;

namespace UiPath.Studio.ProjectPackager.Compiler.Models
{
    public class CompilationException : Exception
    {
        public CompilationException()
        {
        }

        public CompilationException(string message)
            : base(message)
        {
        }

        public CompilationException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
