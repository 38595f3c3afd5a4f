/*
 * Pairs a package source with an optional token factory. A bare string converts implicitly,
 * leaving TokenFactory null.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
namespace UiPath.Studio.Workflow.Shared.Utilities;

public record struct PackageSourceInfo(string Source, Func<bool, CancellationToken, Task<string>> TokenFactory)
{
    public static implicit operator PackageSourceInfo(string source) => new(source, null);
}
