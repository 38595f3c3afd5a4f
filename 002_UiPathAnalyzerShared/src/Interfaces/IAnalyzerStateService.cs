/*
 * Declares a cancellable, awaitable wait for initialization that yields a boolean.
 */
namespace UiPath.Analyzer.Shared.Interfaces;

public interface IAnalyzerStateService
{
    ValueTask<bool> WaitForInitialization(CancellationToken ct);
}
