/*
 * Pairs a package source string with an optional token factory. A plain string converts
 * implicitly, with no factory.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.Packaging;

public record struct PackageSourceInfo(string Source, Func<bool, CancellationToken, Task<string>> TokenFactory)
{
    public static implicit operator PackageSourceInfo(string source)
    {
        return new PackageSourceInfo(source, null);
    }
}
