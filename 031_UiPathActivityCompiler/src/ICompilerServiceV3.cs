/*
 * Contract that either compiles into pairs of a string and MemoryStream or returns string pairs of
 * sources.
 */
using System.Collections.Generic;
using System.IO;

namespace UiPath.ActivityCompiler
{
    internal interface ICompilerServiceV3
    {
        IEnumerable<System.Tuple<string, MemoryStream>> Compile();
        IEnumerable<System.Tuple<string, string>> GenerateSources();
    }
}
