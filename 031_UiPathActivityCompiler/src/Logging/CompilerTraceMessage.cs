/*
 * Defines the data-contract shape of one compiler trace message. Only the event type is required,
 * and the optional text, category, progress and duration members are left out of serialized output
 * while null.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace UiPath.WorkflowProcessor.Common.Logging
{
    [DataContract]
    public class WorkflowProcessorTraceMessage
    {
        [DataMember(IsRequired = true)]
        public TraceEventType EventType { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public String Message { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public String Category { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public Double? ExecutionProgress { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public Int32? DurationMs { get; set; }
    }
}
