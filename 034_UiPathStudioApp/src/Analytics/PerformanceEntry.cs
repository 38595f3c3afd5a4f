using System;
using System.Globalization;

namespace UiPath.Studio.App.Analytics
{
    /// <summary>
    /// Represents an event recorded in the performance log
    /// </summary>
    public sealed class PerformanceEntry 
    {
        private double? _pauseTimestamp;
        private double _totalPauseDuration;

        public string Details { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// The start timestamp of when the event occurred
        /// </summary>
        public double Timestamp { get; set; }

        /// <summary>
        /// Specifies the actual time of the day when the event occurred; represented
        /// as a time duration after 00:00 (local time)
        /// </summary>
        public TimeSpan TimeOfDay { get; set; }

        /// <summary>
        /// When the entry has a duration, represents how much the event lasted in milliseconds
        /// </summary>
        public double? Duration { get; set; }

        /// <summary>
        /// When the entry has a pause duration, represents how much the event has been paused in milliseconds
        /// </summary>
        public double PauseDuration => _totalPauseDuration;

        /// <summary>
        /// When the entry has a duration, represents in which thread the event was executed
        /// </summary>
        public int ThreadId { get; set; }

        /// <summary>
        /// The type of event being recorded
        /// </summary>
        public PerformanceEntryType Type { get; set; }

        private string GetDateString()
        {
            return $"{TimeOfDay:c}";
        }

        private string GetThreadString()
        {
            return $"{ThreadId}";
        }

        private string GetTimestampString()
        {
            return $"{Timestamp}";
        }

        private string GetDurationString()
        {
            return Duration?.ToString(CultureInfo.InvariantCulture) ?? string.Empty;
        }

        private string GetNameString()
        {
            return (Name ?? "");
        }

        private string GetDetailsString()
        {
            return (Details ?? "");
        }

        /// <summary>
        /// Returns a string representation of the instance with tabs as column delimiters
        /// </summary>
        public override string ToString()
        {
            return $"{GetDateString()}\t{GetThreadString()}\t{GetTimestampString()}\t{GetDurationString()}\t{GetNameString()}\t{GetDetailsString()}";
        }

        /// <summary>
        /// Returns a string representation of the instance with tabs as column delimiters, and
        /// each column padded to the required length. The required length is specified in the fieldLenghts argument
        /// As en example, if fieldLengths[Constants.Date] = 20, the date will be padded with spaces to be 20 characters long.
        /// </summary>
        public string ToFormattedString(int[] fieldLengths)
        {
            return $"{GetDateString().PadRight(fieldLengths[(int)PerformanceFieldIndex.Date])}\t{GetThreadString().PadRight(fieldLengths[(int)PerformanceFieldIndex.Thread])}" +
                $"\t{GetTimestampString().PadRight(fieldLengths[(int)PerformanceFieldIndex.Time])}\t{GetDurationString().PadRight(fieldLengths[(int)PerformanceFieldIndex.Duration])}" +
                $"\t{GetNameString().PadRight(fieldLengths[(int)PerformanceFieldIndex.Name])}\t{GetDetailsString().PadRight(fieldLengths[(int)PerformanceFieldIndex.Details])}";
        }

        /// <summary>
        /// Retrieves the length of the strings for the fields in the PerformanceEntry class.
        /// Used as a helper when pretty-printing the contents of a performance file.
        /// </summary>
        public int[] GetFieldStringLengths()
        {
            var fieldLengths = new int[6];
            fieldLengths[(int)PerformanceFieldIndex.Date] = GetDateString().Length;
            fieldLengths[(int)PerformanceFieldIndex.Thread] = GetThreadString().Length;
            fieldLengths[(int)PerformanceFieldIndex.Time] = GetTimestampString().Length;
            fieldLengths[(int)PerformanceFieldIndex.Duration] = GetDurationString().Length;
            fieldLengths[(int)PerformanceFieldIndex.Name] = GetNameString().Length;
            fieldLengths[(int)PerformanceFieldIndex.Details] = GetDetailsString().Length;

            return fieldLengths;
        }

        /// <summary>
        /// Pause the performance entry
        /// </summary>
        /// <param name="timestamp"></param>
        public void Pause(double timestamp)
        {
            _pauseTimestamp = timestamp;
        }

        /// <summary>
        /// Resume and cumulate pause durations
        /// </summary>
        /// <param name="timestamp"></param>
        public void Resume(double timestamp)
        {
            if (!_pauseTimestamp.HasValue)
            {
                return;
            }

            _totalPauseDuration += (timestamp - _pauseTimestamp.Value);
            _pauseTimestamp = null;
        }
    }
}
