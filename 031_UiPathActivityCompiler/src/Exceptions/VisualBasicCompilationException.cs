/*
 * Exception for Visual Basic compilation failures. It parallels the C# one but is sealed and does
 * not derive from it, so catching CSharpCompilationException misses it. Public constructors call
 * Init to set the Compiler category, and the private serialization constructor defers to the base.
 */
using System;
using System.Runtime.Serialization;
using UiPath.WorkflowProcessor.Common.Exceptions;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.Exceptions
{
    [Serializable]
    internal sealed class VisualBasicCompilationException : UiPathLocalizedException
    {
        #region Constructors

        private void Init()
        {
            Category = Categories.Compiler;
        }

        public VisualBasicCompilationException()
        {
            Init();
        }

        public VisualBasicCompilationException(string message) : base(message, (string)null)
        {
            Init();
        }

        /// <summary>
        /// string.Format runs before the base call, so a bad format or too few args throws
        /// FormatException here.
        /// </summary>
        public VisualBasicCompilationException(string messageFormat, params object[] args) : base(string.Format(messageFormat, args), (string)null)
        {
            Init();
        }

        public VisualBasicCompilationException(string message, Exception inner) : base(message, inner)
        {
            Init();
        }

        private VisualBasicCompilationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion
    }
}
