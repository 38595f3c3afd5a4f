/*
 * Preprocessing exception built from groups of workflow documents that share a key; the whole
 * message is formatted before the base constructor runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.ActivityCompiler.Properties;
using UiPath.WorkflowProcessor.Common.Exceptions;
using UiPath.WorkflowProcessor.Common.Interfaces;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.Exceptions
{
    internal sealed class WorkflowInvocationDuplicateNameException : UiPathLocalizedException
    {
        public WorkflowInvocationDuplicateNameException(LoggingScope scope, IGrouping<string, IWorkflowDocument>[] duplicates) : base(FormatMessage(scope, duplicates), Categories.Preprocessing)
        {
        }

        /// <summary>
        /// Each group becomes one item listing its documents' paths. Starting from null avoids a
        /// leading separator, so key "Main" with paths a and b gives "a, b". An empty group leaves
        /// the list null. The items go through the scope logger's FormatErrorList under a header,
        /// and a warning line follows after a newline.
        /// </summary>
        private static string FormatMessage(LoggingScope scope, IGrouping<string, IWorkflowDocument>[] duplicates)
        {
            List<string> errors = new List<string>();
            foreach (IGrouping<string, IWorkflowDocument> g in duplicates)
            {
                string list = null;
                foreach (IWorkflowDocument d in g)
                {
                    list += list == null ? string.Empty : ", ";
                    list += d.DocumentPath;
                }

                errors.Add(string.Format(Resources.WorkflowInvocationDuplicateNameExceptionItem, g.Key, list));
            }

            return scope.Logger.FormatErrorList(Resources.WorkflowInvocationDuplicateNameException, errors, false) + Environment.NewLine + Resources.WorkflowInvocationDuplicateNameException_Warning;
        }
    }
}
