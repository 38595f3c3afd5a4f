/*
 * Names the two compile languages by the short strings "VB" and "C#".
 */
namespace UiPath.ActivityCompiler.Constants
{
    internal static class CompileLanguage
    {
        internal const string VisualBasic = "VB";
        internal const string CSharp = "C#";
    }
}
