/*
 * One log record: message, time stamp, exception, level and a read-only bag of extra data.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Studio.Shared.Logging
{
    public interface ILogEntry
    {
        string Message { get; }

        DateTime TimeStamp { get; }

        Exception Exception { get; }

        Level Level { get; }

        IReadOnlyDictionary<string, object> Data { get; }
    }
}
