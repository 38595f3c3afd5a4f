using System;

namespace UiPath.Studio.Contracts.Wrappers
{
    public interface IMemoryMappedViewAccessor : IDisposable
    {
        void Write(long position, int value);

        // here we don't need methods for each type
        // only for primitive types
        void WriteArray(long position, byte[] array, int offset, int count);

        int ReadInt32(long position);

        int ReadArray(long position, byte[] array, int offset, int count);
    }
}
