/*
 * Wraps a parsed JSON object and exposes only key lookup; a missing key gives null, as JObject's
 * indexer does.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UiPath.Studio.App.Wrappers
{
    public sealed class JObjectWrapper : IJObjectWrapper
    {
        private readonly JObject _realObject;

        public JObjectWrapper(JObject realObject)
        {
            this._realObject = realObject;
        }

        public JToken this[string key] => _realObject[key];
    }
}
