/*
 * Hands out pooled memory streams from a single shared RecyclableMemoryStreamManager for the whole
 * process.
 */
using Microsoft.IO;
using System.IO;

namespace UiPath.ActivityCompiler.CompilerV2
{
    public static class MemoryStreamManager
    {
        private static readonly RecyclableMemoryStreamManager Manager = new RecyclableMemoryStreamManager();

        public static MemoryStream GetStream()
        {
            return Manager.GetStream();
        }
    }
}
