/*
 * Checks a workflow's expressions for compile errors and throws one localized exception that lists
 * every distinct error; XamlCompiler uses it for languages other than C#. The document is loaded
 * from its file path as a DynamicActivity, and its implementation expressions are compiled with
 * TextExpressionCompiler. If every error carries code BC30560, the implementation's namespaces and
 * assembly references are narrowed to those of the given types and compilation runs once more. A
 * document that does not load as a DynamicActivity with an Implementation is skipped.
 */
using System;
using System.Activities;
using System.Activities.Expressions;
using System.Activities.XamlIntegration;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

using UiPath.ActivityCompiler.Exceptions;
using UiPath.ActivityCompiler.Preprocessing;
using UiPath.ActivityCompiler.Properties;

using UiPath.Shared;
using UiPath.WorkflowProcessor.Common.Exceptions;

using TextExpressionCompiler = System.Activities.XamlIntegration.TextExpressionCompiler;
using TextExpressionCompilerResults = System.Activities.XamlIntegration.TextExpressionCompilerResults;
using TextExpressionCompilerSettings = System.Activities.XamlIntegration.TextExpressionCompilerSettings;

namespace UiPath.ActivityCompiler.Compiler
{
    internal static class XamlCompilerValidation
    {
        /* https://docs.microsoft.com/en-gb/dotnet/visual-basic/developing-apps/error-messages/compiler-errors-bc30001-through-bc30999 */
        private const string ErrorCode = "BC30560";

        public static void CheckCompilationErrors(WorkflowDocument workflowDocument, string expressionLanguage, IReadOnlyCollection<Type> types)
        {
            // Reads the file at DocumentPath, not the in-memory document text.
            DynamicActivity rootDynamicActivity = GetRootDynamicActivity(workflowDocument.DocumentPath);

            if (rootDynamicActivity == null) return;

            var compilationErrors = rootDynamicActivity.GetCompilationErrors(expressionLanguage);

            // When every error is an ambiguous reference, the namespaces and assembly references are
            // restricted to the types the workflow actually uses and the expressions are compiled again.
            if (compilationErrors.Count > 0 && compilationErrors.All(err => err.Number == ErrorCode))
            {
                // The narrowed activity and its new error list replace the first ones; a single
                // error with another code prevents the retry.
                rootDynamicActivity = rootDynamicActivity.RestrictNamespacesAndAssemblyReferences(types);
                compilationErrors = rootDynamicActivity.GetCompilationErrors(expressionLanguage);
            }

            // Whether the errors come from the first pass or the retry, an empty list means the
            // workflow passes.
            if (!compilationErrors.Any()) return;

            // For example, two errors give the formatted header followed by each message on its
            // own line.
            var messageBuilder = new StringBuilder(string.Format(Resources.XamlCompilerValidation_Workflow, workflowDocument.DocumentPath));
            foreach (var error in compilationErrors)
            {
                messageBuilder.Append(Environment.NewLine);
                messageBuilder.Append(error.Message);
            }
            throw new UiPathLocalizedException(messageBuilder.ToString());
        }

        private static DynamicActivity RestrictNamespacesAndAssemblyReferences(this DynamicActivity dynamicActivity, IReadOnlyCollection<Type> types)
        {
            // With no types the activity is returned unchanged, so the second compile yields the
            // same errors.
            if(!types.Any()) return dynamicActivity;

            ISet<string> allNamespaces = new HashSet<string>();
            // The set uses a comparer for assembly references, so several types from one assembly
            // add a single entry; for example, System.String and System.Int32 give one namespace
            // and one reference.
            ISet<AssemblyReference> allAssemblyReferences = new HashSet<AssemblyReference>(WorkflowProcessor.Common.Comparers.AssemblyReferenceComparer.Instance);
            
            foreach(Type type in types)
            {
                allNamespaces.Add(type.Namespace);
                string assemblyName = AssemblyNameCache.GetCachedShortName(type.Assembly);
                // AssemblyName converts implicitly to AssemblyReference when it is added.
                allAssemblyReferences.Add(new AssemblyName(assemblyName));
            }

            // These calls replace, rather than extend, the implementation's namespace and
            // reference lists.
            TextExpression.SetNamespacesForImplementation(dynamicActivity, allNamespaces.ToList());
            TextExpression.SetReferencesForImplementation(dynamicActivity, allAssemblyReferences.ToList());

            return dynamicActivity;
        }
        
        /// <summary>
        /// Messages are grouped on warning flag, text, number and line so duplicates collapse, and
        /// warnings are then dropped; when HasErrors is false an empty list is returned even if
        /// warnings exist.
        /// </summary>
        public static IReadOnlyCollection<TextExpressionCompilerError> GetCompilationErrors(this Activity activity, string expressionLanguage)
        {
            var activityCompilerSettings = activity.CompileExpressions(expressionLanguage);
            if (activityCompilerSettings.HasErrors)
            {
                return activityCompilerSettings.CompilerMessages
                                               .GroupBy(m => new { m.IsWarning, m.Message, m.Number, m.SourceLineNumber })
                                               .Select(m => m.First())
                                               .Where(m => !m.IsWarning)
                                               .ToList();
            }

            return new List<TextExpressionCompilerError>(0);
        }

        /// <summary>
        /// Names the generated root class from the activity name: for "Ns.Sub.Main", rootName is
        /// Main_CompiledExpressionRoot and rootNamespace is Ns.Sub; for a name without a dot the
        /// namespace is empty.
        /// </summary>
        private static TextExpressionCompilerResults CompileExpressions(this Activity rootActivity, string language)
        {
            // Uses Name when the activity is a DynamicActivity with a non-null Name, otherwise
            // DisplayName.
            string documentName = (rootActivity as DynamicActivity)?.Name ?? rootActivity.DisplayName;
            string rootName = documentName.Split('.').Last() + "_CompiledExpressionRoot";
            string rootNamespace = string.Join(".", documentName.Split('.').Reverse().Skip(1).Reverse());

            // ForImplementation points the compiler at the activity's implementation expressions,
            // which matches the Implementation check in GetRootDynamicActivity.
            var settings = new TextExpressionCompilerSettings
            {
                Activity = rootActivity,
                Language = language,
                ActivityName = rootName,
                ActivityNamespace = rootNamespace,
                RootNamespace = null,
                GenerateAsPartialClass = false,
                AlwaysGenerateSource = true,
                ForImplementation = true
            };

            TextExpressionCompiler compiler = new TextExpressionCompiler(settings);
            return compiler.Compile();
        }

        /// <summary>
        /// Returns null both when the file is not a DynamicActivity and when it has no
        /// Implementation, and CheckCompilationErrors then returns without checking.
        /// </summary>
        private static DynamicActivity GetRootDynamicActivity(string documentPath)
        {
            object loadedElement = ActivityXamlServices.Load(documentPath);
            var dynamicActivity = loadedElement as DynamicActivity;

            if (dynamicActivity == null) return null;

            if (dynamicActivity.Implementation != null) return dynamicActivity;

            return null;
        }
    }
}
