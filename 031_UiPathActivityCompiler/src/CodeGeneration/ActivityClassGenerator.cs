/*
 * Holds the names, snippets and category labels used by the emitting part, plus template-based
 * generators. The assembly-info and initializer sources are resource templates with placeholder
 * substitution. GenerateCodeForExpressionCompiler produces expression-root source through the
 * workflow text expression compiler.
 */
using System;
using System.CodeDom;
using System.Diagnostics;
using System.Linq;
using System.Activities.XamlIntegration;
using System.IO;
using System.Reflection;
using System.Collections.Generic;

namespace UiPath.ActivityCompiler.CodeGeneration
{
    internal partial class ActivityClassGenerator
    {
        private const string XamlOriginalFileField = "___UiPathOriginalXamlFile___";
        private const string XamlOriginalFileSuffix = "_original.xaml";
        /// <summary>
        /// Statement placed in every generated constructor; it passes the new activity to the
        /// shared initializer.
        /// </summary>
        private const string CtorStatement = "UiPath.ActivityCompiler.XamlActivityInitializer.Initialize(this);";
        private const string CompilerVersionMacro = "{uiPathCompilerVersion}";
        private const string AssemblyVersionMacro = "{assemblyVersion}";

        private const string CategoryInput = "Input";
        private const string CategoryOutput = "Output";
        private const string CategoryProperties = "Properties";

        public string GenerateAssemblyInfo(string assemblyVersion)
        {
            // Fills the compiler-version placeholder with the running assembly's version and the
            // assembly-version placeholder with the caller's value.
            return Properties.Resources.AssemblyInfoTemplate_CSharp
                .Replace(CompilerVersionMacro, Assembly.GetExecutingAssembly().GetName().Version.ToString())
                .Replace(AssemblyVersionMacro, assemblyVersion);
        }

        public string GenerateAssemblyInitializer(IEnumerable<string> assemblyNames) =>
            Properties.Resources.ActivityInitializer.Replace("{referencesList}", string.Join(",", assemblyNames.Select(asm => $"\"{asm}\"")));

        internal string GenerateXamlTypeResolver() => Properties.Resources.XamlTypeResolver;

        /// <summary>
        /// Returns the generated source, or an empty string when GenerateSource reports false or
        /// throws. An exception is only traced, not rethrown, so callers must check for empty.
        /// </summary>
        public static string GenerateCodeForExpressionCompiler(System.Activities.Activity activity, string className,
           string classNamespace, string language, bool asPartial)
        {
            using (var writer = new StringWriter())
            {
                try
                {
                    var options = new TextExpressionCompilerSettings
                    {
                        Activity = activity,
                        ActivityName = className,
                        ActivityNamespace = classNamespace,
                        GenerateAsPartialClass = asPartial,
                        Language = language,
                        AlwaysGenerateSource = true,
                        ForImplementation = true
                    };

                    var compiler = new TextExpressionCompiler(options);

                    if (compiler.GenerateSource(writer))
                    {
                        return writer.ToString();
                    }
                }
                catch (Exception exception)
                {
                    Trace.TraceError($"Generate Source for ICompileExpressionRoot error {exception}");
                }

                return string.Empty;
            }
        }
    }
}
