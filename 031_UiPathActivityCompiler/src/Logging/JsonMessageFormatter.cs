/*
 * Serializes a WorkflowProcessorTraceMessage to a JSON string using one static
 * DataContractJsonSerializer shared by all instances; the bytes are written to a memory stream and
 * decoded as UTF-8.
 */
using System.IO;
using System.Text;

namespace UiPath.WorkflowProcessor.Common.Logging
{
    public class JsonMessageFormatter : ILogMessageFormatter
    {
        private static System.Runtime.Serialization.Json.DataContractJsonSerializer _jsonSerializer =
            new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(WorkflowProcessorTraceMessage));
        public string GetMessage(WorkflowProcessorTraceMessage message)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                _jsonSerializer.WriteObject(stream, message);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }
}
