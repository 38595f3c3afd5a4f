/*
 * Preprocessing exception whose message lists each entry of a dictionary of documents and related
 * names with missing dependencies.
 */
using System;
using System.Collections.Generic;
using UiPath.ActivityCompiler.Properties;
using UiPath.WorkflowProcessor.Common.Exceptions;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.Exceptions
{
    [Serializable]
    internal sealed class WorkflowInvocationMissingDependeciesException : UiPathLocalizedException
    {
        public WorkflowInvocationMissingDependeciesException(Dictionary<string, string[]> documentsMissingDependencies) : base(FormatMessage(documentsMissingDependencies), Categories.Preprocessing)
        {
        }

        /// <summary>
        /// The message starts with a header line. Each entry then adds its key on its own line,
        /// followed by a resource-formatted block given a newline and the values joined by a
        /// newline plus a space. Entries follow dictionary enumeration order, and an empty
        /// dictionary yields only the header.
        /// </summary>
        private static string FormatMessage(Dictionary<string, string[]> documentsMissingDependencies)
        {
            string message = Resources.WorkflowInvokeListBuilder_CheckMissingDependencies + Environment.NewLine;

            foreach (KeyValuePair<string, string[]> item in documentsMissingDependencies)
            {
                message = message + item.Key + Environment.NewLine;
                message += string.Format(Resources.WorkflowInvocationMissingDependeciesException_FormatMessage_Called_from_, Environment.NewLine, string.Join(Environment.NewLine + " ", item.Value));
            }

            return message;
        }
    }
}
