/*
 * Defines the JSON shape of a message handed to the caller's ShowMessageFunc, and of a list of
 * such messages, with lowercase property names fixed by Newtonsoft attributes. String properties
 * default to empty rather than null, while Parameters stays null unless set.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace UiPath.DriverExtensions
{
    public class DriverExtensionsMessage
    {
        /// <summary>
        /// Key under which the launcher stores the browser name in Parameters for close prompts and
        /// browser-specific outcome messages.
        /// </summary>
        public const string ParameterName_BrowserName = "browserName";

        [JsonProperty(PropertyName = "buttons")]
        public string Buttons { get; set; } = string.Empty;

        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; } = string.Empty;

        [JsonProperty(PropertyName = "text")]
        public string Text { get; set; } = string.Empty;

        [JsonProperty(PropertyName = "icon")]
        public string Icon { get; set; } = string.Empty;

        [JsonProperty(PropertyName = "parameters")]
        public Dictionary<string, string> Parameters { get; set; }
    }

    /// <summary>
    /// Serialization container for several messages
    /// </summary>
    internal class DriverExtensionsMessageList
    {
        [JsonProperty(PropertyName = "messages")]
        public IList<DriverExtensionsMessage> Messages { get; set; } = new List<DriverExtensionsMessage>();
    }
}
