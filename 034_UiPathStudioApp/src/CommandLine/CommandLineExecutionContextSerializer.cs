/*
 * Exchanges command data as a JSON object framed by "#json" markers inside free console text.
 * TryRead takes the text between the first and the last marker and stores its members as raw JSON
 * tokens. TryGetValue converts one token to the requested type on demand. TrySerialize wraps the
 * serialized output in the same markers, so output can be read back by TryRead. Failures are
 * swallowed and reported as false or null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.CommandLine;

public sealed class CommandLineExecutionContextSerializer : ICommandLineExecutionContextSerializer
{
    private const string TAG = "#json";
    /// <summary>
    /// Null-valued object properties are omitted from the serialized output.
    /// </summary>
    private readonly JsonSerializerSettings _jsonSettings = new() { NullValueHandling = NullValueHandling.Ignore };
    private Dictionary<string, JToken> _rawValues;

    /// <inheritdoc />
    public bool TryGetValue<T>(string key, out T value)
    {
        value = default;
        try
        {
            if (_rawValues?.TryGetValue(key, out JToken rawValue) ?? false)
            {
                value = rawValue.ToObject<T>();
                return true;
            }
        }
        catch
        {
            // swallow exceptions on failed deserialization
        }

        return false;
    }

    /// <inheritdoc/>
    public bool TryRead(string content)
    {
        if (string.IsNullOrEmpty(content))
        {
            return false;
        }

        try
        {
            int beginIndex = content.IndexOf(TAG);
            // Content without any marker is accepted (true) and leaves the stored values
            // unchanged.
            if (beginIndex >= 0)
            {
                int endIndex = content.LastIndexOf(TAG);

                // there are no other TAG's at the end
                if (endIndex == beginIndex)
                {
                    // A single marker has no closing marker, so nothing is read.
                    return false;
                }

                // move to the first non-TAG character
                beginIndex += TAG.Length;

                // and calculate the length of the serialized segment
                int length = endIndex - beginIndex;
                // For "log #json{\"a\":1}#json end", beginIndex moves from 4 to 9 and endIndex is
                // 16, so the 7-character text {"a":1} is taken.
                var serializedContent = content.Substring(beginIndex, length);

                // Replaces any values read earlier.
                _rawValues = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(serializedContent);
            }
        }
        catch
        {
            // Malformed JSON or a bad segment returns false and keeps the earlier values.
            return false;
        }

        return true;
    }

    /// <inheritdoc/>
    public IEnumerable<(string key, object value)> EnumerateValues()
    {
        if (_rawValues is null)
        {
            yield break;
        }

        foreach (var item in _rawValues)
        {
            yield return (item.Key, item.Value);
        }
    }

    /// <inheritdoc/>
    public string TrySerialize(object output)
    {
        try
        {
            return TAG + JsonConvert.SerializeObject(output, Formatting.Indented, _jsonSettings) + TAG;
        }
        catch
        {
            // swallow exceptions on failure
        }

        // Null signals that serialization failed.
        return default;
    }
}
