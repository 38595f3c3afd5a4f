/*
 * Carries execution-context values through text as JSON wrapped in "#json" markers. TrySerialize
 * produces the wrapped text. TryRead takes the payload between the first and last marker and keeps
 * it as raw tokens, which TryGetValue converts to the requested type only on lookup and
 * EnumerateValues returns unconverted.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Shared.CLI
{
    public class CommandLineExecutionContextSerializer : ICommandLineExecutionContextSerializer
    {
        private Dictionary<string, JToken> _rawValues;
        private readonly JsonSerializerSettings _jsonSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        };

        private const string TAG = "#json";
        
        public bool TryGetValue<T>(string key, out T value)
        {
            value = default(T);

            try
            {
                // A missing key, a serializer that has read nothing, or a failed conversion each
                // leave default(T) and return false.
                if (_rawValues?.TryGetValue(key, out var raw) == true)
                {
                    value = raw.ToObject<T>();
                    return true;
                }
            }
            catch { }
            
            return false;
        }

        public bool TryRead(string json)
        {
            if(string.IsNullOrEmpty(json))
            {
                return false;
            }

            try
            {
                var start = json.IndexOf(TAG);
                // Text with no marker at all still returns true and leaves any earlier values in
                // place.
                if(start >= 0)
                {
                    var end = json.LastIndexOf(TAG);
                    // A single marker has no closing partner, so the read fails.
                    if (end == start)
                    {
                        return false;
                    }

                    // Example: for the text log #json{"A":1}#json, start moves from 4 to 9 and end
                    // is 16, so the 7-character payload {"A":1} is deserialized.
                    start += TAG.Length;
                    var length = end - start;
                    var actualPayload = json.Substring(start, length);
                    _rawValues = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(actualPayload);
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        public IEnumerable<(string Key, object Value)> EnumerateValues()
        {
            if(_rawValues == null)
            {
                yield break;
            }

            foreach(var val in _rawValues)
            {
                yield return (val.Key, val.Value);
            }
        }

        public string TrySerialize(object output)
        {
            try
            {
                // The settings drop null properties, and a serialization failure returns null
                // instead of throwing.
                return TAG + JsonConvert.SerializeObject(output, Formatting.Indented, _jsonSettings) + TAG;
            }
            catch { }
            return null;
        }
    }
}
