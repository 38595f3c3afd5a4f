/*
 * Parses content with TryRead, then lets the values be fetched as typed values or enumerated;
 * TrySerialize turns an output object into a string.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Contracts
{
    public interface ICommandLineExecutionContextSerializer
    {
        bool TryGetValue<TValue>(string key, out TValue value);

        bool TryRead(string content);

        IEnumerable<(string key, object value)> EnumerateValues();

        string TrySerialize(object output);
    }
}
