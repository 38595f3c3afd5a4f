/*
 * Disposable mapped file that hands out view accessors for reading and writing.
 */
using System;

namespace UiPath.Studio.Contracts.Wrappers
{
    public interface IMemoryMappedFile : IDisposable
    {
        IMemoryMappedViewAccessor CreateViewAccessor();
    }
}
