/*
 * Carries one log event for display: its timestamp, level, source and two forms of the message.
 * The constructors set both messages to the raw text and build an HH:mm:ss short timestamp. The
 * fluent WithSource and WithJson calls then enrich the same instance. WithJson parses a JSON
 * payload, stamps it with the short timestamp, drops the excluded keys and replaces
 * FormattedMessage with the indented JSON, while ShortMessage keeps the original text. ToJson
 * returns the parsed object, or a new empty object if WithJson never stored one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UiPath.Models;

namespace UiPath.Studio.Contracts.Logs
{
    [Serializable]
    public sealed class LogEventArgs : EventArgs
    {
        private static List<string> ExcludedKeys = new List<string> { "processName", "windowsIdentity", "machineName", "fingerprint" };
        /// <summary>
        /// DateParseHandling.None keeps date-like strings as plain strings, so the indented output
        /// shows them as they were written.
        /// </summary>
        private static readonly JsonSerializerSettings JsonSettings = new() { DateParseHandling = DateParseHandling.None };
        private JObject _jsonObject;

        public LogEventSource Source { get; set; }
        public DateTime Timestamp { get; set; }
        public string ShortTimestamp { get; set; }
        public LogLevel Level { get; set; }

        public string ShortMessage { get; set; }
        public string FormattedMessage { get; set; }

        public LogEventArgs()
        {
        }

        /// <summary>
        /// Uses DateTime.Now, so the event is stamped in local time.
        /// </summary>
        public LogEventArgs(string message, LogLevel level)
            : this(DateTime.Now, message, level)
        {
        }

        public LogEventArgs(DateTime timestamp, string message, LogLevel level)
        {
            Timestamp = timestamp;
            ShortTimestamp = timestamp.ToString("HH:mm:ss");
            Level = level;
            ShortMessage = FormattedMessage = message;
        }

        public LogEventArgs WithSource(LogEventSource source)
        {
            Source = source;
            return this;
        }

        public LogEventArgs WithJson(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
                return this;
            
            try
            {
                _jsonObject = JsonConvert.DeserializeObject<JObject>(json, JsonSettings);
                if (_jsonObject == null) return this;

                // Overwrites any timeStamp already in the payload, for example replacing a full
                // date with "14:05:09".
                _jsonObject["timeStamp"] = ShortTimestamp;
                foreach (var key in ExcludedKeys)
                {
                    try
                    {
                        _jsonObject.Remove(key);
                    }
                    catch
                    {
                    }
                }

                FormattedMessage = _jsonObject.ToString(Formatting.Indented);
            }
            catch (Exception e)
            {
                // On a parse failure the error is traced and FormattedMessage keeps the raw
                // message.
                Trace.TraceError(e.ToString());
            }

            return this;
        }

        public JObject ToJson()
        {
            return _jsonObject ?? new JObject();
        }
    }
}
