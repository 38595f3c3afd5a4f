/*
 * Produces the assembly-information source text for a compiled workflow library, and can also
 * return it parsed as a Roslyn syntax tree. GenerateAssemblyInfo loads the embedded C# or VB
 * template and fills in the assembly version plus a compiler-version metadata pair taken from this
 * executing assembly's version. It then appends an optional workflow-hash metadata attribute.
 * GenerateAssemblyInfoSyntaxTree passes that text to the parser matching the same language string.
 * Language strings are matched exactly, and only "C#" and "VB" are accepted.
 */
using System;
using System.Reflection;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.VisualBasic;
using UiPath.Shared;

namespace UiPath.ActivityCompiler
{
    internal static class AssemblyInfoFactory
    {
        private const string AssemblyInfoTemplateVB = "AssemblyInfoTemplate_VisualBasic.txt";
        private const string AssemblyInfoTemplateCS = "AssemblyInfoTemplate_CSharp.txt";

        private static readonly string AssemblyVersionMacro = "{assemblyVersion}";
        private static readonly string AssemblyMetadataKey = "{assemblyMetadataKey}";
        private static readonly string AssemblyMetadataValue = "{assemblyMetadataValue}";
        private static readonly string UiPathCompilerVersion = "UiPathCompilerVersion";
        private static readonly string XamlHashValueTemplate = "XamlHashValue";
        private static readonly string XamlHashKeyTemplate = "XamlHashKey";

        /// <summary>
        /// Only the value placeholder is replaced later, so the metadata key in the emitted
        /// attribute stays the literal text XamlHashKey.
        /// </summary>
        private static readonly string XamlHashVBTemplate = $"<Assembly: AssemblyMetadata(\"{XamlHashKeyTemplate}\", \"{XamlHashValueTemplate}\")>";
        private static readonly string XamlHashCSharpTemplate = $"[assembly: AssemblyMetadata(\"{XamlHashKeyTemplate}\", \"{XamlHashValueTemplate}\")]";

        /// <summary>
        /// The language string is validated during text generation, so an unsupported value throws
        /// before parsing is reached.
        /// </summary>
        public static SyntaxTree GenerateAssemblyInfoSyntaxTree(string assemblyVersion, string expressionLanguage = "C#", string xamlHash = null)
        {
            return GenerateSyntaxTree(GenerateAssemblyInfo(assemblyVersion, expressionLanguage, xamlHash), expressionLanguage);
        }

        public static string GenerateAssemblyInfo(string assemblyVersion, string expressionLanguage = "C#", string xamlHash = null)
        {
            var assemblyInfoContent = GenerateAssemblyInfoTemplate(
                assemblyVersion,
                UiPathCompilerVersion,
                Assembly.GetExecutingAssembly().GetName().Version!.ToString(),
                expressionLanguage);

            // A null or empty hash adds no line. With hash "abc" in C#, the filled template is
            // followed by a newline and [assembly: AssemblyMetadata("XamlHashKey", "abc")].
            if (!string.IsNullOrEmpty(xamlHash))
            {
                assemblyInfoContent +=  Environment.NewLine + GetXamlHashEntry(expressionLanguage, xamlHash);
            }
            
            return assemblyInfoContent;
        }

        private static SyntaxTree GenerateSyntaxTree(string text, string expressionLanguage)
        {
            // Any value other than "C#" is parsed as Visual Basic. In practice that can only be
            // "VB", because generation rejects every other string.
            return expressionLanguage == "C#" ? 
                CSharpSyntaxTree.ParseText(text) : 
                VisualBasicSyntaxTree.ParseText(text);
        }

        private static string GenerateAssemblyInfoTemplate(string assemblyVersion, string assemblyMetadataKey, string assemblyMetadataValue, string expressionLanguage)
        {
            // The three placeholders are replaced everywhere they occur in the template. A
            // language such as "cs" or "vb" in a different case throws NotImplementedException.
            var assemblyInfoContent = expressionLanguage switch
            {
                "VB" => AssemblyUtils.GetEmbeddedResourceAsString(Assembly.GetExecutingAssembly(), AssemblyInfoTemplateVB)
                    .Replace(AssemblyMetadataKey, assemblyMetadataKey)
                    .Replace(AssemblyMetadataValue, assemblyMetadataValue)
                    .Replace(AssemblyVersionMacro, assemblyVersion),
                "C#" => AssemblyUtils.GetEmbeddedResourceAsString(Assembly.GetExecutingAssembly(), AssemblyInfoTemplateCS)
                    .Replace(AssemblyMetadataKey, assemblyMetadataKey)
                    .Replace(AssemblyMetadataValue, assemblyMetadataValue)
                    .Replace(AssemblyVersionMacro, assemblyVersion),
                _ => throw new NotImplementedException(expressionLanguage),
            };

            return assemblyInfoContent;
        }
        
        private static string GetXamlHashEntry(string expressionLanguage, string xamlHash)
        {
            // This must use the same language string as the template, so that the appended
            // attribute has matching syntax.
            var result = expressionLanguage switch
            {
                "VB" => XamlHashVBTemplate.Replace(XamlHashValueTemplate, xamlHash),
                "C#" => XamlHashCSharpTemplate.Replace(XamlHashValueTemplate, xamlHash),
                _ => throw new NotImplementedException(expressionLanguage),
            };
            return result;
        }
    }
}
