/*
 * Creates logger-backed messages: each call returns a new LoggerUserMessage that logs the given
 * priority and text through the shared output logger.
 */
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Interfaces;

namespace UiPath.Studio.ProjectPackager.Standalone;

public sealed class LoggerUserMessageService : IUserMessageService
{
    private readonly IOutputLoggerService _outputLoggerService;

    public LoggerUserMessageService(IOutputLoggerService outputLoggerService)
    {
        _outputLoggerService = outputLoggerService;
    }

    public IUserMessage NewMessage(MessagePriority priority, string message)
    {
        return new LoggerUserMessage(_outputLoggerService, priority, message);
    }
}
