using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UiPath.Models
{
    /// <summary>
    /// Argument of LogReceived event.
    /// </summary>
    [Serializable]
    public class LogEventArgs : EventArgs
    {
        private readonly JObject _jsonObject;

        /// <summary>
        /// Message Timestamp
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Message Timestamp shortened format that is displayed in the Output panel Timestamp column
        /// </summary>
        public string ShortTimestamp { get; set; }

        /// <summary>
        /// Level of message
        /// </summary>
        public LogLevel Level { get; set; }

        /// <summary>
        /// First line of message
        /// </summary>
        public string ShortMessage { get; set; }

        /// <summary>
        /// Full message, used for display in Messages tooltip
        /// </summary>
        public string FormattedMessage { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="timestamp"></param>
        /// <param name="message"></param>
        /// <param name="level"></param>
        public LogEventArgs(DateTime timestamp, string message, LogLevel level)
        {
            this.Timestamp = timestamp;
            this.ShortTimestamp = timestamp.ToString("HH:mm:ss");
            this.Level = level;
            this.ShortMessage = this.FormattedMessage = message;
        }

        /// <summary>
        /// Create a log entry from Serilog JSON
        /// </summary>
        /// <param name="json"></param>
        public LogEventArgs(string json)
        {
            try
            {
                this._jsonObject = JsonConvert.DeserializeObject<JObject>(json);

                if (this._jsonObject == null)
                {
                    return;
                }

                this.ShortMessage = this.GetShortMessage(this._jsonObject);

                if (this._jsonObject["timeStamp"] != null)
                {
                    this.Timestamp = (DateTime)this._jsonObject["timeStamp"];
                    this.ShortTimestamp = this.Timestamp.ToString("HH:mm:ss");

                    this._jsonObject["timeStamp"] = this.ShortTimestamp;
                }

                LogLevel logLevel;
                if (this._jsonObject["level"] != null && Enum.TryParse((this._jsonObject["level"]).ToString(), out logLevel))
                {
                    this.Level = logLevel;
                }

                foreach (var key in ExcludedKeys)
                {
                    try
                    {
                        this._jsonObject.Remove(key);
                    }
                    catch
                    {
                        // Ignored 
                    }
                }

                this.FormattedMessage = this._jsonObject.ToString(Formatting.Indented);
            }
            catch (Exception exception)
            {
                Trace.TraceError(exception.ToString());
                return;
            }
        }

        /// <summary>
        /// Return internal JSON object
        /// </summary>
        /// <returns></returns>
        public JObject ToJson()
        {
            return this._jsonObject ?? new JObject();
        }

        /// <summary>
        /// Creates a human readable message from the log Message event from serilog
        /// </summary>
        /// <param name="jsonObject"></param>
        /// <returns></returns>
        private string GetShortMessage(JObject jsonObject)
        {
            var stringBuilder = new StringBuilder();

            try
            {
                if (!jsonObject.TryGetValue("message", out JToken message))
                {
                    return "";
                }

                // Message is not in dictionary format
                if (!message.HasValues)
                {
                    stringBuilder.Append(message.ToString());
                }
                else
                {
                    // Include DisplayName if exists
                    if (message["DisplayName"] != null)
                    {
                        stringBuilder.Append(message["DisplayName"]?.ToString() + " ");
                    }

                    // Include State if exists
                    if (message["State"] != null)
                    {
                        stringBuilder.Append(message["State"]?.ToString() + " ");
                    }
                }

                // Include TotalExecutionTime if exists
                if (jsonObject["totalExecutionTime"] != null)
                {
                    stringBuilder.AppendFormat(" in: {0}", jsonObject["totalExecutionTime"]);
                }
            }
            catch (Exception exception)
            {
                Trace.TraceError(exception.ToString());
            }

            return stringBuilder.ToString().Trim();
        }

        private static List<string> ExcludedKeys = new List<string>
        {
            "processName",
            "windowsIdentity",
            "machineName",
            "fingerprint"
        };
    }
}
