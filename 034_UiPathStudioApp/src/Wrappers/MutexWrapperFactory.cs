/*
 * Creates IMutex instances whose names are the SHA-256 hash of the caller's name. The same input
 * name therefore always maps to the same named mutex.
 */
using System.Diagnostics.CodeAnalysis;
using UiPath.Studio.Contracts.Wrappers;
using UiPath.Studio.Shared.Utilities;

namespace UiPath.Studio.App.Wrappers;

[ExcludeFromCodeCoverage]
public sealed class MutexWrapperFactory : IMutexFactory
{
    public IMutex Create(bool initiallyOwned, string name, out bool createdNew)
    {
        var hashedName = GetHashedName(name);

        return new MutexWrapper(initiallyOwned, hashedName, out createdNew);
    }

    public string GetHashedName(string name)
    {
        // Public so callers can compute the exact name that Create passes on to the mutex.
        return HashUtils.ComputeSHA256Hash(name);
    }
}
