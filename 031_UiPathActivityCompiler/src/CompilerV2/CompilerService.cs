/*
 * Maps an expression-language string to a compiler service; the match is exact and case-sensitive,
 * so "C#" and "VB" work but "c#" throws ArgumentException.
 */
using System;

namespace UiPath.ActivityCompiler.CompilerV2
{
    internal static class CompilerService
    {
        public static ICompilerService GetCompilerFor(string language)
        {
            switch (language)
            {
                case "C#":
                    return new CSharpCompilerService();
                case "VB":
                    return new VisualBasicCompilerService();
                default:
                    throw new ArgumentException("Value: " + language + " is not one of: C#, VB", nameof(language));
            }
        }
    }
}
