/*
 * Template search contracts. A service creates a disposable root session from search arguments,
 * and each source creates its own session. Sessions return results in batches, report through
 * CanContinue whether more remain, and look up versions by template id. The root session takes no
 * tokens and is cancelled through Cancel instead.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.Studio.App.Templates;

/// <summary>
/// Actual source of the templates
/// </summary>
public interface ITemplateSearchSource
{
    Task<ITemplateSearchSession> CreateSession(TemplateSearchArgs args);
}

/// <summary>
/// The per-source form takes a cancellation token for each batch, unlike the root session.
/// </summary>
public interface IAsyncBatchEnumerator<T>
{
    bool CanContinue { get; }

    IAsyncEnumerable<T> EnumerateNextBatch(CancellationToken ct);
}

public interface ITemplateSearchSession : IAsyncBatchEnumerator<ITemplateSearchResult>
{
    IAsyncEnumerable<ITemplateSearchResult> GetVersions(string templateId, CancellationToken ct);
}

public interface IRootTemplateSearchSession : IDisposable
{
    IAsyncEnumerable<ITemplateSearchResult> EnumerateNextBatch();
    IAsyncEnumerable<ITemplateSearchResult> GetVersions(string templateId);

    bool CanContinue { get; }

    bool IsCancellationRequested { get; }

    void Cancel();
}

public interface ITemplateSearchResult
{
    string Id { get; }
}

public interface ITemplateSearchService
{
    Task<IRootTemplateSearchSession> CreateSearchSession(TemplateSearchArgs args);

    void InvalidateSources();
}
