/*
 * Base exception type for the compiler with the standard constructor set, including the protected
 * serialization constructor that a [Serializable] exception uses to rebuild itself from
 * SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

namespace UiPath.ActivityCompiler.Exceptions
{
    [Serializable]
    class UiPathCompilerException : Exception
    {
        public UiPathCompilerException()
        {
        }

        public UiPathCompilerException(string message)
            : base(message)
        {
        }

        public UiPathCompilerException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected UiPathCompilerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
