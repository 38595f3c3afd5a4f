/*
 * Exposes an existing logger factory as a provider. Dispose leaves the factory alone, so its owner
 * must dispose it.
 */
namespace UiPath.Packaging.E2ETracing;

using Microsoft.Extensions.Logging;

public class ForwardLoggingProvider : ILoggerProvider
{
	private ILoggerFactory _loggerFactory;
	public ForwardLoggingProvider(ILoggerFactory loggerFactory)
	{
		_loggerFactory = loggerFactory;
	}

	public ILogger CreateLogger(string categoryName)
	{
		return _loggerFactory.CreateLogger(categoryName);
	}

	public void Dispose()
	{
	}
}
