using System.Diagnostics;
using System.Runtime.Serialization;

namespace UiPath.Studio.ProjectPackager.Compiler.Models
{
    /// <summary>
    /// One line of compiler standard output as JSON. Only EventType is required; a line without it
    /// is skipped, and absent members stay null.
    /// </summary>
    [DataContract]
    public class CompilerTraceMessage
    {
        /// <summary>
        /// Gets or sets the event type
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = true)]
        public TraceEventType EventType { get; set; }

        /// <summary>
        /// Gets or sets the message to be logged
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the message category
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the execution progress
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public double? ExecutionProgress { get; set; }

        /// <summary>
        /// Gets or sets the duration in miliseconds of the the compile operation
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public int? DurationMs { get; set; }
    }
}
