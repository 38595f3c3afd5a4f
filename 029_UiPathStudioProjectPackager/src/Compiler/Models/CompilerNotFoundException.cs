using System;

namespace UiPath.Studio.ProjectPackager.Compiler.Models
{
    /// <summary>
    /// The exception that is used when the compiler is not found.
    /// </summary>
    public class CompilerNotFoundException: Exception
    {
        /// <summary>
        /// CompileAsync throws this parameterless form when the compiler executable is missing
        /// beside the executing assembly.
        /// </summary>
        public CompilerNotFoundException()
        {
        }

        public CompilerNotFoundException(string message)
            : base(message)
        {
        }

        public CompilerNotFoundException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
