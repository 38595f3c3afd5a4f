/*
 * Compiler exception that carries a Category string alongside the message. Only the (message,
 * category) constructor sets Category; the other constructors leave it null until the public
 * setter is used. Because the category parameter is optional, a caller can pass just a message.
 */
using System;
using System.Runtime.Serialization;
using UiPath.ActivityCompiler.Exceptions;

namespace UiPath.WorkflowProcessor.Common.Exceptions
{
    [Serializable]
    class UiPathLocalizedException : UiPathCompilerException
    {
        public string Category { get; set; }

        public UiPathLocalizedException()
        {
        }

        public UiPathLocalizedException(string message, string category = null)
            : base(message)
        {
            Category = category;
        }

        public UiPathLocalizedException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected UiPathLocalizedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
