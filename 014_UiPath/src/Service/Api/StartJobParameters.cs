/*
 * Parameters for starting a job: ProcessKey is fixed at construction. Null InitiatedBy and JobId
 * are omitted from the JSON, and InitiatedBy is written as its enum name.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UiPath.Models;
namespace UiPath.Service.Api
{
    public sealed class StartJobParameters : ClientProcessMessage
    {
        public string ProcessKey { get; }
        public string InputArguments { get; set; }
        public string InternalArguments { get; set; }
        /// <summary>
        /// Nullable, so "not specified" stays distinct from false.
        /// </summary>
        public bool? StartsInPiP { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public JobSource? InitiatedBy { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Guid? JobId { get; set; }

        public StartJobParameters(string processKey) => ProcessKey = processKey;
    }
}
