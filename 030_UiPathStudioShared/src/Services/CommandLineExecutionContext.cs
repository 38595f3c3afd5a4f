/*
 * Keeps key/value results for a command-line run. ReadFromConsole hands redirected standard input
 * to the serializer. SetValue and TryGetValue work on an in-memory dictionary that falls back to
 * the serializer's parsed values. WriteToConsole merges both sources and prints them as one
 * serialized block. Locally set values win over parsed ones, and a value fetched from the
 * serializer is cached so later lookups for that key don't reach it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UiPath.Studio.Contracts;

namespace UiPath.Studio.Shared.Services
{
    public class CommandLineExecutionContext : ICommandLineExecutionContext
    {
        private readonly IConsole _console;
        private readonly ICommandLineExecutionContextSerializer _formatter;
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public CommandLineExecutionContext(IConsole console, ICommandLineExecutionContextSerializer formatter)
        {
            _console = console;
            _formatter = formatter;
        }

        public void ReadFromConsole()
        {
            var content = ReadFromStdin();
            // When input is not redirected, ReadFromStdin returns null and the serializer is never
            // called.
            if (string.IsNullOrEmpty(content))
                return;

            _formatter.TryRead(content);
        }

        public void SetValue<T>(string key, T value)
        {
            if (string.IsNullOrEmpty(key)) throw new ArgumentNullException(nameof(key));

            _values[key] = value;
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            value = default(T);

            if (string.IsNullOrEmpty(key)) throw new ArgumentNullException(nameof(key));
            // A stored value of another type throws InvalidCastException, and any failure inside
            // the serializer throws too; both are swallowed and reported as false, with value left
            // at default. The key check sits outside the try, so its exception still reaches the
            // caller.
            try
            {
                if (_values.TryGetValue(key, out object objectValue))
                {
                    value = (T)objectValue;
                    return true;
                }
                else if (_formatter?.TryGetValue<T>(key, out value) ?? false)
                {
                    _values[key] = value;
                    return true;
                }
            }
            catch { }

            return false;
        }

        public void WriteToConsole()
        {
            foreach (var keyValue in _formatter.EnumerateValues())
            {
                // Keys already set locally are skipped, so a SetValue call overrides a parsed
                // value with the same key.
                if (!_values.ContainsKey(keyValue.Item1))
                    _values[keyValue.Item1] = keyValue.Item2;
            }

            if (_values.Count == 0)
                return;

            var strValue = _formatter.TrySerialize(_values);
            if (!string.IsNullOrEmpty(strValue))
                _console.WriteLine(strValue);
        }

        /// <summary>
        /// Yields only entries whose value is a string; null and non-string values fail the `is
        /// string` test and are left out.
        /// </summary>
        internal IEnumerable<(string key, string value)> EnumerateContent()
        {
            return from p in _values
                   where p.Value is string
                   select (p.Key, (string)p.Value);
        }

        private string ReadFromStdin()
        {
            if (_console.IsInputRedirected)
            {
                return _console.ReadToEnd();
            }
            return null;
        }
    }
}
