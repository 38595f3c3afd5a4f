/*
 * Meets the output logger contract while doing nothing. The event accessors store no handlers, so
 * subscribers are never called and no reference to them is kept. ChangeSource, Clear and Log
 * discard their arguments.
 */
using System;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Logs;

namespace UiPath.Studio.App.Desktop.NoOpImplementations;

public sealed class NoOpOutputLoggerService : IOutputLoggerService
{
    public event EventHandler<LogSourceEventArgs> SourceChanged
    {
        add { }
        remove { }
    }

    public event EventHandler<LogEventArgs> LogRaised
    {
        add { }
        remove { }
    }

    public event EventHandler<LogSourceEventArgs> ClearRaised
    {
        add { }
        remove { }
    }

    public void ChangeSource(LogEventSource? source = null)
    {
    }

    public void Clear(LogEventSource? source = null)
    {
    }

    public void Log(LogEventArgs logEventArgs)
    {
    }
}
