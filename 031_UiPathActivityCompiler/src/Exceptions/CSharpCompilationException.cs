/*
 * Exception for C# compilation failures. Each public constructor runs Init to tag the error with
 * the Compiler category, while the serialization constructor relies on the base instead. The
 * name-not-found variant derives from it and reuses these constructors.
 */
using System;
using System.Runtime.Serialization;
using UiPath.WorkflowProcessor.Common.Exceptions;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.Exceptions
{
    [Serializable]
    internal class CSharpCompilationException : UiPathLocalizedException
    {
        #region Constructors

        private void Init()
        {
            Category = Categories.Compiler;
        }

        public CSharpCompilationException()
        {
            Init();
        }

        public CSharpCompilationException(string message) : base(message, (string)null)
        {
            Init();
        }

        /// <summary>
        /// string.Format runs before the base call, so placeholders that don't match the args throw
        /// FormatException instead.
        /// </summary>
        public CSharpCompilationException(string messageFormat, params object[] args) : base(string.Format(messageFormat, args), (string)null)
        {
            Init();
        }

        public CSharpCompilationException(string message, Exception inner) : base(message, inner)
        {
            Init();
        }

        protected CSharpCompilationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion
    }
}
