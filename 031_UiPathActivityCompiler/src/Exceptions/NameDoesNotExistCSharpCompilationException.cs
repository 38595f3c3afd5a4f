/*
 * Narrower C# compilation exception for unresolved names. Each constructor forwards to the
 * matching CSharpCompilationException constructor, which sets the Compiler category, so callers
 * can catch either this type or the base.
 */
using System;
using System.Runtime.Serialization;

namespace UiPath.ActivityCompiler.Exceptions
{
    [Serializable]
    internal sealed class NameDoesNotExistCSharpCompilationException : CSharpCompilationException
    {
        #region Constructors

        public NameDoesNotExistCSharpCompilationException()
        {
        }

        public NameDoesNotExistCSharpCompilationException(string message) : base(message)
        {
        }

        /// <summary>
        /// Formatting happens here, and the result goes to the base as a plain message, so braces
        /// in the formatted text are not formatted again.
        /// </summary>
        public NameDoesNotExistCSharpCompilationException(string messageFormat, params object[] args) : base(string.Format(messageFormat, args))
        {
        }

        public NameDoesNotExistCSharpCompilationException(string message, Exception inner) : base(message, inner)
        {
        }

        private NameDoesNotExistCSharpCompilationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion
    }
}
