/*
 * Builds a runnable DynamicActivity from an execution template type that ships in a package.
 * CreateCompiledExecutionTemplate loads a base XAML that GetPackageTemplate picks from the global
 * target framework and the expression language. It resolves the template type and a Placeholder
 * type from the latest loaded assemblies, and rejects templates that lack an ActivityAction Scope
 * property. It then fills Scope with a TryCatch that switches the current directory to the one
 * captured when the dynamic activity started, runs the placeholder, and restores the directory
 * Scope saw on entry on both the success and failure paths. The two language helpers build C# or
 * Visual Basic expressions, so every expression matches the chosen language.
 */
using System;
using System.Activities;
using System.Activities.Statements;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xaml;
using UiPath.ActivityPreprocessor.Exceptions;
using UiPath.ActivityPreprocessor.Properties;
using UiPath.ActivityPreprocessor.Utils;
using UiPath.Project;
using UiPath.Shared;
using UiPath.WorkflowProcessor.Common.Loader;

namespace UiPath.ActivityPreprocessor.WorkflowBuilder
{
    public static class CompiledTemplateBuilder
    {
        private const string UiPathSystemActivitiesAssembly = "UiPath.System.Activities";
        private const string ScopeProperty = "Scope";

        /// <summary>
        /// The expressions below refer to these variables by name as text, so each constant names
        /// both the variable and its uses in expressions.
        /// </summary>
        private const string OuterCwdVariableName = "____outerCwd____";
        private const string InnerCwdVariableName = "____innerCwd____";

        /// <summary>
        /// Returns the dynamic activity together with the template instance whose Scope this method
        /// fills.
        /// </summary>
        public static (DynamicActivity, object) CreateCompiledExecutionTemplate(string templatePath, ExpressionLanguage expressionLanguage)
        {
            var templateXaml = GetPackageTemplate(expressionLanguage);
            // The loaded XAML supplies only the outer activity; its Implementation is replaced
            // near the end of this method.
            var executionTemplateDynamicActivity = DynamicActivityLoader.LoadFromString(templateXaml, templatePath);

            // If either the assembly or the Placeholder type is missing, the result is null and a
            // MissingDependenciesException is thrown.
            var placeholderType = AssemblyUtils
                    .LatestOrDefault(UiPathSystemActivitiesAssembly)?
                    .ExportedTypes?
                    .FirstOrDefault(t => t.FullName == "UiPath.Core.Activities.Placeholder");

            if (placeholderType == null)
            {
                throw new MissingDependenciesException(Resources.TemplatedWorkflowBuilder_MissingSystemActivities);
            }

            // templatePath needs at least three ';'-separated parts:
            // "pkg.nupkg;My.Templates;My.Templates.Main" gives package pkg.nupkg, assembly
            // My.Templates and type My.Templates.Main, and any parts after the third are ignored.
            var templateReference = templatePath.Split(';');
            var pathToPackage = templateReference[0];
            var templateAssembly = templateReference[1];
            var templateTypeName = templateReference[2];

            var templateSourceAssembly = AssemblyUtils.LatestOrDefault(templateAssembly);

            if (templateSourceAssembly is null)
            {
                throw new InvalidExecutionTemplateException(string.Format(Resources.TemplatedWorkflowBuilder_ExecutionTemplateAssemblyNotFound, templateAssembly, pathToPackage));
            }

            // The type name is matched without regard to case, so my.templates.main also finds
            // My.Templates.Main.
            var executionTemplateType = templateSourceAssembly.ExportedTypes.FirstOrDefault(t => t.FullName.Equals(templateTypeName, StringComparison.OrdinalIgnoreCase));

            if (executionTemplateType == null)
            {
                throw new InvalidExecutionTemplateException(string.Format(Resources.TemplatedWorkflowBuilder_ExecutionTemplateTypeNotFound, templateTypeName, pathToPackage));
            }

            var templateScopeProperty = executionTemplateType.GetProperty(ScopeProperty);

            // The property type must be exactly ActivityAction; a generic ActivityAction<T> fails
            // this check.
            if (templateScopeProperty == null || templateScopeProperty.PropertyType != typeof(ActivityAction))
            {
                throw new InvalidExecutionTemplateException(string.Format(Resources.TemplatedWorkflowBuilder_ExecutionTemplateNoScope, pathToPackage));
            }

            // dynamic allows Scope to be assigned below without a compile-time reference to the
            // template type; CreateInstance needs a public parameterless constructor on both
            // types.
            dynamic executionTemplateActivity = Activator.CreateInstance(executionTemplateType);
            dynamic placeholder = Activator.CreateInstance(placeholderType);

            // These same Variable objects are added to the implementation Sequence below, where
            // the name-based expressions in Scope find them.
            var outerCwdVariable = Variable.Create(OuterCwdVariableName, typeof(string), VariableModifiers.None);
            var innerCwdVariable = Variable.Create(InnerCwdVariableName, typeof(string), VariableModifiers.None);

            var tryCatch = new TryCatch
            {
                Try =
                new Sequence
                {
                    Activities =
                    {
                        new Assign
                        {
                            // Saves the directory in effect when Scope starts, which may differ
                            // from the outer value if the template changed it; the next Assign
                            // then switches to the outer directory before the placeholder runs.
                            To = new OutArgument<string>(innerCwdVariable),
                            Value = new InArgument<string>(GetLanguageDependentValue(expressionLanguage, "System.Environment.CurrentDirectory"))
                        },
                        new Assign
                        {
                            To = new OutArgument<string>(GetLanguageDependentReference(expressionLanguage, "System.Environment.CurrentDirectory")),
                            Value = new InArgument<string>(GetLanguageDependentValue(expressionLanguage, OuterCwdVariableName))
                        },
                        placeholder
                    }
                },
                Finally = new Sequence
                {
                    Activities =
                    {
                        new Assign
                        {
                            // Runs after the try block and after any catch, so the saved inner
                            // directory is put back whether the placeholder succeeds or fails.
                            To = new OutArgument<string>(GetLanguageDependentReference(expressionLanguage, "System.Environment.CurrentDirectory")),
                            Value = new InArgument<string>(GetLanguageDependentValue(expressionLanguage, InnerCwdVariableName))
                        }
                    }
                },
                Catches =
                {
                    new Catch<Exception>
                    {
                        // Catches every Exception so the directory can be reset before the error
                        // leaves this TryCatch.
                        Action = new ActivityAction<Exception>
                        {
                            Handler = new Sequence
                                      {
                                        Activities =
                                        {
                                            new Assign
                                            {
                                                // The directory is restored before Rethrow passes
                                                // the exception on, so handlers outside this
                                                // TryCatch already see the inner directory.
                                                To = new OutArgument<string>(GetLanguageDependentReference(expressionLanguage, "System.Environment.CurrentDirectory")),
                                                Value = new InArgument<string>(GetLanguageDependentValue(expressionLanguage, InnerCwdVariableName))
                                            },
                                            new Rethrow()
                                        }
                                      }
                        }
                    }
                }
            };

            // Whenever Scope is invoked, the save, switch and restore steps above run around the
            // placeholder.
            executionTemplateActivity.Scope =
               new ActivityAction
               {
                   Handler = new Sequence
                   {
                       Activities = { tryCatch }
                   }
               };


            // Implementation is a factory: each call builds a new Sequence but reuses the same
            // variables and template instance. Its first Assign stores the current directory at
            // workflow start in outerCwd, the value Scope later switches to.
            executionTemplateDynamicActivity.Implementation = () =>
            {
                var implementation = new Sequence();

                implementation.Variables.Add(outerCwdVariable);
                implementation.Variables.Add(innerCwdVariable);

                implementation.Activities.Add(
                    new Assign
                    {
                        To = new OutArgument<string>(outerCwdVariable),
                        Value = new InArgument<string>(GetLanguageDependentValue(expressionLanguage, "System.Environment.CurrentDirectory"))
                    });

                implementation.Activities.Add(executionTemplateActivity);

                return implementation;
            };
            // The second item is the same template instance that Implementation runs.
            return (executionTemplateDynamicActivity, executionTemplateActivity);
        }

        /// <summary>
        /// Returns the correct template for the specified target framework and expression language
        /// </summary>
        /// <param name="expressionLanguage">
        /// The expression language for the selected version
        /// C# or VB.NET
        /// </param>
        /// <returns>
        /// A custom implementation of the specified <paramref name="expressionLanguage"/>
        /// </returns>
        private static string GetPackageTemplate(ExpressionLanguage expressionLanguage)
        {
            // A framework value other than the three handled leaves template empty; in every case,
            // any language other than CSharp selects the Visual Basic resource.
            string template = string.Empty;
            switch (GlobalSettings.TargetFramework)
            {
                case TargetFramework.Windows:
                    template = expressionLanguage == ExpressionLanguage.CSharp ? PackageTemplates.Windows_CSharp_PackageTemplate : PackageTemplates.Windows_VisualBasic_PackageTemplate;
                    break;
                case TargetFramework.Portable:
                    template = expressionLanguage == ExpressionLanguage.CSharp ? PackageTemplates.Portable_CSharp_PackageTemplate : PackageTemplates.Portable_VisualBasic_PackageTemplate;
                    break;
                case TargetFramework.Legacy:
                    template = expressionLanguage == ExpressionLanguage.CSharp ? PackageTemplates.Legacy_CSharp_PackageTemplate : PackageTemplates.Legacy_VisualBasic_PackageTemplate;
                    break;
            }

            // A blank resource value also returns string.Empty, which the caller passes straight
            // to the XAML loader.
            if (!template.IsNullOrWhiteSpace())
            {
                return template;
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds a read expression from source text. The text is compiled as C# only for CSharp
        /// and as Visual Basic otherwise; System.Environment.CurrentDirectory is valid in both
        /// languages.
        /// </summary>
        private static CodeActivity<string> GetLanguageDependentValue(ExpressionLanguage expressionLanguage, string text)
        {
            if (expressionLanguage == ExpressionLanguage.CSharp)
            {
                return new Microsoft.CSharp.Activities.CSharpValue<string>(text);
            }
            return new Microsoft.VisualBasic.Activities.VisualBasicValue<string>(text);
        }

        /// <summary>
        /// This is the writable counterpart, used as Assign.To, so the assignment writes through to
        /// the named variable or to Environment.CurrentDirectory.
        /// </summary>
        private static CodeActivity<Location<string>> GetLanguageDependentReference(ExpressionLanguage expressionLanguage, string text)
        {
            if (expressionLanguage == ExpressionLanguage.CSharp)
            {
                return new Microsoft.CSharp.Activities.CSharpReference<string>(text);
            }
            return new Microsoft.VisualBasic.Activities.VisualBasicReference<string>(text);
        }
    }
}
