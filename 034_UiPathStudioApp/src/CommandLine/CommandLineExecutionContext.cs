/*
 * Holds the key/value data of one command run and exchanges it with the caller over the console.
 * ReadFromConsole hands redirected stdin to the serializer. TryGetValue looks in the local
 * dictionary first and then in the serializer, caching what the serializer returns. WriteToConsole
 * merges in the top-level input values that were not overridden locally, serializes everything and
 * prints it. SetValue entries win over input values with the same key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.CommandLine;

public sealed class CommandLineExecutionContext : ICommandLineExecutionContext
{
    private readonly IConsole _console;
    private readonly ICommandLineExecutionContextSerializer _formatter;
    private readonly IEnvironment _environment;
    private readonly Dictionary<string, object> _values = new();

    /// <summary>
    /// Setting this process environment variable to "1" stops ReadFromConsole from reading stdin.
    /// </summary>
    public const string ENV_VAR_DISABLE_REDIRECTED_INPUT = "ENV_VAR_DISABLE_REDIRECTED_INPUT";

    public CommandLineExecutionContext(IConsole console, ICommandLineExecutionContextSerializer formatter, IEnvironment environment)
    {
        _console = console;
        _formatter = formatter;
        _environment = environment;
    }

    /// <inheritdoc/>
    public void ReadFromConsole()
    {
        if (_environment.GetEnvironmentVariable(ENV_VAR_DISABLE_REDIRECTED_INPUT, EnvironmentVariableTarget.Process) == "1")
        {
            return;
        }
        string content = ReadFromStdin();

        // With no redirected input, or empty input, the serializer keeps no values.
        if (string.IsNullOrEmpty(content))
        {
            return;
        }

        _formatter.TryRead(content);
    }

    /// <inheritdoc/>
    public void SetValue<T>(string key, T value)
    {
        if (string.IsNullOrEmpty(key))
        {
            throw new ArgumentNullException(nameof(key));
        }

        _values[key] = value;
    }

    /// <inheritdoc/>
    public bool TryGetValue<T>(string key, out T value)
    {
        value = default;
        if (string.IsNullOrEmpty(key))
        {
            throw new ArgumentNullException(nameof(key));
        }

        try
        {
            if (_values.TryGetValue(key, out var rawValue))
            {
                // A value of the wrong type makes this cast throw. The catch below turns that into
                // false, and value stays default.
                value = (T)rawValue;
                return true;
            }
            if (_formatter?.TryGetValue(key, out value) ?? false)
            {
                // The converted value is cached, so later lookups of the key skip deserialization.
                _values[key] = value;
                return true;
            }
        }
        catch
        {
            // swallow exceptions when deserializing
        }

        return false;
    }

    /// <inheritdoc/>
    public void WriteToConsole()
    {
        foreach (var value in _formatter.EnumerateValues())
        {
            // append first level values in result if they don't exist
            if (!_values.ContainsKey(value.Item1))
            {
                _values[value.Item1] = value.Item2;
            }
        }

        // Nothing is printed when no values exist at all.
        if (_values.Count == 0)
        {
            return;
        }

        var content = _formatter.TrySerialize(_values);
        if (string.IsNullOrEmpty(content))
        {
            return;
        }

        _console.WriteLine(content);
    }

    /// <inheritdoc/>
    public IEnumerable<(string key, string value)> EnumerateContent()
    {
        // Only string values are exposed; values of any other type are left out.
        return _values.Where(p => p.Value is string).Select(p => (p.Key, (string)p.Value));
    }

    private string ReadFromStdin()
    {
        if (_console.IsInputRedirected)
        {
            return _console.ReadToEnd();
        }
        
        return default;
    }
}
