/*
 * Video recording options read from JSON, with recording types written as enum names. Enabled is
 * computed, is never serialized, and is true when either recording type isn't None.
 */
#nullable disable
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace UiPath.Service.Api
{
    public sealed class VideoRecordingSettings
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public RecordingType VideoRecordingType { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public RecordingType QueueItemVideoRecordingType { get; set; }

        public int? MaxDurationSeconds { get; set; }

        [JsonIgnore]
        public bool Enabled => VideoRecordingType != RecordingType.None || QueueItemVideoRecordingType != RecordingType.None;
    }
}
