/*
 * Collects string key/value pairs in memory with a ResourceWriter and returns them as a binary
 * .resources image. RootName stays with the data so the caller can name the embedded resource. Add
 * entries first, then read the bytes, then dispose.
 */
using System;
using System.IO;
using System.Resources;

namespace UiPath.ActivityCompiler.CompilerV2
{
    public class ResourceStorage : IDisposable
    {
        private readonly MemoryStream _resourceStream;
        private readonly ResourceWriter _resourceWriter;
        private bool _isDisposed;

        public ResourceStorage(string rootName)
        {
            RootName        = rootName;
            _resourceStream = new MemoryStream();
            _resourceWriter = new ResourceWriter(_resourceStream);
        }

        public string RootName { get; }

        public void AddResource(string key, string value)
        {
            _resourceWriter.AddResource(key, value);
        }

        /// <summary>
        /// Generate writes every added entry into _resourceStream, and ToArray copies the whole
        /// stream. After disposal the result is an empty array.
        /// </summary>
        public byte[] GetResourcesStream()
        {
            if (_isDisposed)
            {
                return Array.Empty<byte>();
            }
            
            _resourceWriter.Generate();
            return _resourceStream.ToArray();
        }

        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }

            _isDisposed = true;
            // Disposing the ResourceWriter also closes _resourceStream.
            _resourceWriter.Dispose();
        }
    }
}
