using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Newtonsoft.Json;
using UiPath.Orchestrator.Web.ClientV3.Helpers;

namespace UiPath.Orchestrator.Web.ClientV3
{

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class WebhookDto
    {
        private IDictionary<string, object> _additionalProperties;

        public static WebhookDto CreateRandom()
        {
            return new WebhookDto()
            {
                Name = RandomResourceGenerator.RandomString(128),
                Description = RandomResourceGenerator.RandomString(256),
                Url = new Uri("http://localhost:5000/webhook"),
                AllowInsecureSsl = true,
                Secret = RandomResourceGenerator.RandomString(24),
                Enabled = true,
                SubscribeToAllEvents = true,
                Events = new List<WebhookEventDto>(),
            };
        }

        public static WebhookDto CreateRandom(params string[] eventTypes)
        {
            return new WebhookDto()
            {
                Name = RandomResourceGenerator.RandomString(128),
                Description = RandomResourceGenerator.RandomString(256),
                Url = new Uri("http://localhost:5000/webhook"),
                AllowInsecureSsl = true,
                Secret = RandomResourceGenerator.RandomString(24),
                Enabled = true,
                SubscribeToAllEvents = eventTypes.Length == 0,
                Events = eventTypes.Select(x => new WebhookEventDto { EventType = x }).ToList(),
            };
        }

        [JsonProperty("Id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? Id { get; set; }

        [JsonProperty("Key", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Guid? Key { get; set; }

        [JsonProperty("Name", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        [StringLength(128)]
        public string Name { get; set; }

        [JsonProperty("Description", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [StringLength(256)]
        public string Description { get; set; }

        [JsonProperty("Url", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        [StringLength(2000)]
        public Uri Url { get; set; }

        [JsonProperty("Enabled", Required = Required.Always)]
        public bool Enabled { get; set; }

        [JsonProperty("Secret", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [StringLength(100)]
        public string Secret { get; set; }

        [JsonProperty("SubscribeToAllEvents", Required = Required.Always)]
        public bool SubscribeToAllEvents { get; set; }

        [JsonProperty("AllowInsecureSsl", Required = Required.Always)]
        public bool AllowInsecureSsl { get; set; }

        [JsonProperty("Events", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public IReadOnlyList<WebhookEventDto> Events { get; set; }

        [JsonExtensionData]
        public IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    }
}
