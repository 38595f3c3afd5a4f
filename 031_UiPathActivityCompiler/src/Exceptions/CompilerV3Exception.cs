/*
 * Exception raised by the V3 compiler. The document-name overloads prefix the message, so "A.xaml"
 * and "bad" become "A.xaml: bad". It sets no category and has no serialization constructor.
 */
using System;
using UiPath.WorkflowProcessor.Common.Exceptions;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.Exceptions
{
    internal sealed class CompilerV3Exception : UiPathLocalizedException
    {
        public CompilerV3Exception(string message) : base(message, (string)null)
        {
        }

        public CompilerV3Exception(string message, Exception exception) : base(message, exception)
        {
        }

        public CompilerV3Exception(string documentName, string message, Exception exception) : this($"{documentName}: {message}", exception)
        {
        }

        public CompilerV3Exception(string documentName, string message) : base($"{documentName}: {message}", (string)null)
        {
        }
    }
}
