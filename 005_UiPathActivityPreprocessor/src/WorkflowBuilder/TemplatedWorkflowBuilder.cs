/*
 * Merges a user workflow into an execution template and writes the result to the request's output
 * path. The template is either compiled (API templates) or loaded from XAML. Each placeholder
 * activity found in it is swapped for an invoke of the user workflow. The user workflow's
 * arguments, read from XAML or from a code document, are redeclared as properties of a new
 * ActivityBuilder, and matching argument lists are passed to every invoke. For API templates, one
 * extra argument list is assigned by reflection to the compiled template object instead of a
 * placeholder invoke. Namespaces, assembly references and the referenced assemblies collected
 * along the way go to the injected writer together with the builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Activities;
using System.Activities.Expressions;
using System.Activities.Presentation.Expressions;
using System.Activities.Presentation.View;
using System.Activities.Presentation.ViewState;
using System.Activities.Statements;
using System.Activities.Validation;
using System.Diagnostics;
using Activity = System.Activities.Activity;
using Microsoft.VisualBasic.Activities;
using System.Xaml;
using System.Runtime.CompilerServices;
using UiPath.ActivityPreprocessor.Exceptions;
using UiPath.ActivityPreprocessor.Extensions;
using UiPath.ActivityPreprocessor.Options;
using UiPath.ActivityPreprocessor.Properties;
using UiPath.ActivityPreprocessor.Utils;
using UiPath.Shared.Extensions;
using UiPath.Studio.CodedWorkflow.Shared.Extensions;
using UiPath.Studio.CodedWorkflow.Shared.Utils;
using UiPath.Studio.Workflow.CodeAnalysis.Utilities;
using UiPath.Studio.Workflow.Shared.Utilities;
using UiPath.WorkflowProcessor.Common.Comparers;
using UiPath.WorkflowProcessor.Common.Extensions;
using UiPath.WorkflowProcessor.Common.Loader;
using UiPath.WorkflowProcessor.Common.Logging;
using UiPath.WorkflowProcessor.Common.Preprocessing;
using UiPath.WorkflowProcessor.Common.Services.Interfaces;

namespace UiPath.ActivityPreprocessor.WorkflowBuilder
{
    /// <summary>
    /// Stateless apart from the injected writer, so one instance can serve several merge requests.
    /// </summary>
    public sealed class TemplatedWorkflowBuilder : ITemplatedWorkflowBuilder
    {
        /// <summary>
        /// Receives the finished builder and the assemblies the generated argument expressions live
        /// in.
        /// </summary>
        private readonly ITemplatedWorkflowWriter _workflowWriter;

        /// <summary>
        /// Placeholders are matched by this full type name string, so the builder needs no
        /// compile-time reference to the activity's assembly.
        /// </summary>
        public const string PlaceholderActivityType = "UiPath.Core.Activities.Placeholder";
        /// <summary>
        /// Used both as a property name on the generated builder and as a property name looked up
        /// on the compiled API template object; both get the relative workflow path as an In string
        /// argument.
        /// </summary>
        public const string InvokeWorkflowNameVariable = "__invokedWorkflowName__";
        /// <summary>
        /// Public instance property on the created invoke activity that receives the isolation
        /// flag.
        /// </summary>
        private const string InvokeWorkflowUnsafePropertyName = "UnSafe";

        public TemplatedWorkflowBuilder(ITemplatedWorkflowWriter workflowWriter)
        {
            _workflowWriter = workflowWriter;
        }

        /// <summary>
        /// Steps run in a fixed order: load the template, prepare its metadata, locate the
        /// placeholders, build the output builder, add the workflow arguments, replace the
        /// placeholders, add the workflow name, then write. Argument lists are indexed in parallel
        /// with the parse results, so the list count must be fixed before arguments are generated.
        /// </summary>
        public void GenerateWorkflowFromExecutionTemplate(
            ILoggingScope loggingScope,
            string projectDirectory,
            DocumentTemplateMergeRequest mergeRequest)
        {           
            // Both branches produce the DynamicActivity that is parsed for placeholders; only the
            // API branch also yields a live template object.
            DynamicActivity templateActivity;
            object executionTemplateActivity = null;
            // For API templates the template is compiled from its path, and the second tuple item
            // is the object that later receives arguments through reflection.
            if (mergeRequest.Type == Project.ProjectData.Metadata.ExecutionTemplateType.Api)
            {
                (templateActivity, executionTemplateActivity) = CompiledTemplateBuilder.CreateCompiledExecutionTemplate(
                    mergeRequest.TemplatePath,
                    mergeRequest.ExpressionLanguage);
            }
            else
            {
                templateActivity = DynamicActivityLoader.LoadFromXmlDocument(mergeRequest.Template.Document,mergeRequest.Template.RelativePath);
            }

            try
            {
                // Caches the root metadata so the activity tree can be walked; a failure is
                // downgraded to a warning and parsing still runs on the unprepared tree.
                PrepareForUpdate(templateActivity);
            }
            catch
            {
                loggingScope.WriteLine(
                    string.Format(Resources.TemplateWorkflowBuilder_PrepareForUpdate_Failed, mergeRequest.Template?.RelativePath),
                    Categories.Preprocessing,
                    TraceEventType.Warning);
            }
            
            var executionTemplateParseResults = ParseExecutionTemplate(
                templateActivity,
                mergeRequest.Template?.ClassName,
                mergeRequest.TemplatePath);
            // Every parse result carries the same implementation activity, so taking the first one
            // is enough to seed the builder.
            var templateActivityBuilder = ConstructActivityBuilder(
                templateActivity,
                executionTemplateParseResults.First().Implementation);

            // Number of execution templates + 1 for the main workflow that can use an placeholder instead of an execution template invoke.
            int numberOfGeneratedArguments = executionTemplateParseResults.Count;
            if (mergeRequest.Type == Project.ProjectData.Metadata.ExecutionTemplateType.Api)
            {
                // Example: two placeholders in an API template give three argument lists; indexes
                // 0 and 1 feed the invokes and index 2 goes to the compiled template object.
                numberOfGeneratedArguments++;
            }

            AddArgumentsResult wfArgsResult;
            // Code documents have no XAML to load, so their arguments come only from the parsed
            // code argument descriptions; XAML workflows are loaded to read their declared
            // properties and default values.
            if (CodeSourceParseUtil.IsCodeSourceFile(mergeRequest.Workflow.DocumentAbsolutePath))
            {
                wfArgsResult = AddOriginalArgumentsToTemplatedWorkflowForCodeDocuments(
                   mergeRequest,
                   templateActivityBuilder,
                   templateActivity,
                   numberOfGeneratedArguments);
            }
            else
            {
                var workflowActivityBuilder = DynamicActivityLoader.LoadFromXmlDocument(mergeRequest.Workflow.Document,mergeRequest.Workflow.RelativePath);
                wfArgsResult = AddOriginalArgumentsToTemplatedWorkflow(
                    mergeRequest,
                    templateActivityBuilder,
                    templateActivity,
                    workflowActivityBuilder,
                    numberOfGeneratedArguments);
            }

            // The path relative to the project directory is used both for the invoke target and
            // for the implicit workflow name argument.
            var relativeWfPath = mergeRequest.Workflow.DocumentAbsolutePath.MakeRelative(projectDirectory);
            // List i is paired with placeholder i; each invoke therefore gets its own Argument
            // instances rather than sharing them.
            for (var i = 0; i < executionTemplateParseResults.Count; i++)
            {
                var executionTemplateParseResult = executionTemplateParseResults[i];
                ReplacePlaceholderWithInvoke(
                    loggingScope,
                    relativeWfPath,
                    executionTemplateParseResult.Sequence,
                    executionTemplateParseResult.Placeholder,
                    wfArgsResult.InvokeWorkflowArguments[i],
                    mergeRequest.InvokeIsolated);
            }

            // Non-API templates get the workflow name as a builder property; API templates receive
            // it, together with the last argument list, on the compiled object.
            if (mergeRequest.Type != Project.ProjectData.Metadata.ExecutionTemplateType.Api)
            {
                AddImplicitArguments(relativeWfPath, templateActivityBuilder);
            }
            else
            {
                AddArgumentsToTheExecutionTemplateActivity(
                    executionTemplateActivity,
                    wfArgsResult.InvokeWorkflowArguments[numberOfGeneratedArguments - 1],
                    relativeWfPath);
            }

            _workflowWriter.WriteToFile(mergeRequest.OutputPath, templateActivityBuilder, wfArgsResult.ReferencedAssemblies);
        }

        private void AddArgumentsToTheExecutionTemplateActivity(
            object executionTemplateActivity,
            Dictionary<string, Argument> arguments,
            string relativeWfPath)
        {
            // Only properties whose names match a workflow argument are touched; arguments without
            // a matching property are silently ignored.
            var executionTemplateActivityType = executionTemplateActivity.GetType();
            foreach (var argPair in arguments)
            {
                var property = executionTemplateActivityType.GetProperty(argPair.Key);
                if (property != null)
                {
                    // The runtime types must match exactly, so an InArgument<string> cannot fill
                    // an InArgument<object> property, and a mismatch throws with both full type
                    // names.
                    if (property.PropertyType == argPair.Value.GetType())
                    {
                        property.SetValue(executionTemplateActivity, argPair.Value);
                    }
                    else
                    {
                        throw new InvalidArgumentException(
                            String.Format(
                                Resources.TemplatedWorkflowBuilder_InvalidArgumentType,
                                argPair.Key,
                                relativeWfPath,
                                property.PropertyType.FullName,
                                argPair.Value.GetType().FullName));
                    }
                }
            }

            // Set only when the compiled template declares this property with type
            // InArgument<string>; otherwise nothing happens.
            var invokedWorkflowNameProperty = executionTemplateActivityType.GetProperty(InvokeWorkflowNameVariable);
            if (invokedWorkflowNameProperty != null
                && invokedWorkflowNameProperty.PropertyType == typeof(InArgument<string>))
            {
                var invokedWorkflowNameArgument = Argument.Create(typeof(string), ArgumentDirection.In);
                invokedWorkflowNameArgument.Expression
                    = new Literal<string>(relativeWfPath.Replace(@"\", @"\\"));
                invokedWorkflowNameProperty.SetValue(executionTemplateActivity, invokedWorkflowNameArgument);
            }
        }

        /// <summary>
        /// Calls internal System.Activities members by reflection, so it depends on those member
        /// names existing in the loaded framework assembly; any lookup or invoke failure surfaces
        /// as an exception caught by the caller.
        /// </summary>
        private void PrepareForUpdate(DynamicActivity dynamicActivity)
        {
            var wfInspectionAssembly = Assembly.GetAssembly(typeof(WorkflowInspectionServices));
            var cacheRootMetadataMethod = wfInspectionAssembly
                .GetType("System.Activities.ActivityUtilities")
                .GetMethod("CacheRootMetadata", BindingFlags.Public | BindingFlags.Static);
        
            var processActivityTreeOptionsType = wfInspectionAssembly.GetType("System.Activities.ProcessActivityTreeOptions");
            var dynamicUpdateOptionsForImplementationProperty = processActivityTreeOptionsType
                .GetProperty("DynamicUpdateOptionsForImplementation", BindingFlags.Static |  BindingFlags.Public);
        
            // Passes the activity as root and the dynamic-update-for-implementation options, with
            // null for the remaining parameters.
            cacheRootMetadataMethod.Invoke(null, [
                dynamicActivity, 
                null, 
                dynamicUpdateOptionsForImplementationProperty.GetValue(null), 
                null, 
                null
            ]);
        }

        /// <summary>
        /// Builds a fresh ActivityBuilder around the chosen implementation and copies the
        /// template's attributes, constraints, property declarations and design-time attached
        /// values, so the written workflow keeps the template's shape and layout data.
        /// </summary>
        private static ActivityBuilder ConstructActivityBuilder(
            DynamicActivity templateActivity,
            Activity implementation)
        {
            var templateActivityBuilder = new ActivityBuilder
            {
                Implementation = implementation,
                Name = templateActivity.Name
            };
            foreach (var attribute in templateActivity.Attributes)
            {
                templateActivityBuilder.Attributes.Add(attribute);
            }
            foreach (var constraint in templateActivity.Constraints)
            {
                templateActivityBuilder.Constraints.Add(constraint);
            }
            foreach (var property in templateActivity.Properties)
            {
                // Default values are dropped here; properties that share a name with a workflow
                // argument get that argument's value later in AddActivityBuilderArgument.
                var newDynamicProperty = new DynamicActivityProperty
                {
                    Name = property.Name,
                    Type = property.Type,
                    Value = null,
                };
                foreach (var attribute in property.Attributes)
                {
                    newDynamicProperty.Attributes.Add(attribute);
                }
                templateActivityBuilder.Properties.Add(newDynamicProperty);
            }
            // Each attached value is copied only when present on the template, so missing design
            // data leaves the builder untouched.
            var settings = VisualBasic.GetSettings(templateActivity) as VisualBasicSettings;
            if (settings is not null)
            {
                VisualBasic.SetSettings(templateActivityBuilder, settings);
            }
            var idRef = WorkflowViewState.GetIdRef(templateActivity);
            if (idRef is not null)
            {
                WorkflowViewState.SetIdRef(templateActivityBuilder, idRef);
            }
            var expressionActivityEditor = ExpressionActivityEditor.GetExpressionActivityEditor(templateActivity);
            if (expressionActivityEditor is not null)
            {
                ExpressionActivityEditor.SetExpressionActivityEditor(templateActivityBuilder, expressionActivityEditor);
            }
            var hintSize = VirtualizedContainerService.GetHintSize(templateActivity);
            if (hintSize is not null)
            {
                VirtualizedContainerService.SetHintSize(templateActivityBuilder, hintSize);
            }
            return templateActivityBuilder;
        }

        /// <summary>
        /// Handles XAML workflows: resolves each declared argument type, creates one Argument per
        /// generated list, and merges both documents' namespaces and assembly references into the
        /// builder.
        /// </summary>
        private static AddArgumentsResult AddOriginalArgumentsToTemplatedWorkflow(
            DocumentTemplateMergeRequest mergeRequest,
            ActivityBuilder templateActivityBuilder,
            DynamicActivity templateActivity,
            DynamicActivity workflowActivityBuilder,
            int numberOfGeneratedArguments)
        {
            List<Dictionary<string, Argument>> invokeWfArgs = [];
            Enumerable.Range(0, numberOfGeneratedArguments).ForEach(i =>
            {
                invokeWfArgs.Add([]);
            });
            HashSet<Assembly> argAssemblies = [];
            // The schema context covers every assembly loaded in the current domain, so argument
            // types from assemblies not yet loaded cannot be resolved.
            var initialXamlSchemaContext = new XamlSchemaContext(AppDomain.CurrentDomain.GetAssemblies());
            var namespaces = TextExpression.GetNamespacesForImplementation(templateActivity)
                .Union(TextExpression.GetNamespacesForImplementation(workflowActivityBuilder))
                .ToHashSet();
            // References are de-duplicated with a comparer rather than by reference identity, so
            // the same assembly listed by both documents appears once.
            var refs = TextExpression.GetReferencesForImplementation(templateActivity)
                .Union(TextExpression.GetReferencesForImplementation(workflowActivityBuilder))
                .ToHashSet(AssemblyReferenceComparer.Instance);

            // Lookup by argument name; a workflow argument missing from the loaded document's
            // properties makes the indexer throw KeyNotFoundException.
            var originalWfProperties = workflowActivityBuilder.Properties.ToDictionary(p => p.Name);
            mergeRequest.Workflow.Arguments.ForEach(wfArg =>
            {
                var argType = WorkflowTypeParser.ResolveType(
                    wfArg.XamlFullType,
                    mergeRequest.Workflow.DocumentNamespaces,
                    initialXamlSchemaContext);
                // An unresolvable type aborts the whole merge, unlike the code-document path,
                // which skips such arguments.
                if (argType is null)
                {
                    throw new InvalidArgumentException(string.Format(
                        Resources.TemplatedWorkflowBuilder_InvalidArgumentType,
                        wfArg.Name,
                        mergeRequest.Workflow.RelativePath,
                        wfArg.XamlFullType,
                        wfArg.XamlType));
                }
                // Each iteration calls AddArgument again; the first call declares the builder
                // property and later calls find it by name and only refresh its value.
                Enumerable.Range(0, numberOfGeneratedArguments).ForEach(i =>
                {
                    var arg = AddArgument(wfArg, argType, originalWfProperties[wfArg.Name], mergeRequest, templateActivityBuilder, argAssemblies);
                    invokeWfArgs[i].Add(wfArg.Name, arg);
                });
                
                namespaces.AddIfNotExists(argType.Namespace);
                refs.AddIfNotExists(new AssemblyReference
                {
                    Assembly = argType.Assembly
                });
            });
            // For Visual Basic the mscorlib reference is removed from the merged set; only the
            // first match is removed.
            if (mergeRequest.ExpressionLanguage == Project.ExpressionLanguage.VisualBasic)
            {
                var mscorlibRef = refs.FirstOrDefault(a => a.Assembly?.FullName.StartsWith("mscorlib") ?? false);
                if (mscorlibRef is not null)
                {
                    refs.Remove(mscorlibRef);
                }
            }
            TextExpression.SetNamespacesForImplementation(templateActivityBuilder, namespaces.ToArray());
            TextExpression.SetReferencesForImplementation(templateActivityBuilder, refs.ToArray());

            return new AddArgumentsResult(invokeWfArgs, argAssemblies);
        }

        /// <summary>
        /// Code-document counterpart of AddOriginalArgumentsToTemplatedWorkflow: argument metadata
        /// comes from parsed code arguments, and only the template's namespaces and references are
        /// merged.
        /// </summary>
        private static AddArgumentsResult AddOriginalArgumentsToTemplatedWorkflowForCodeDocuments(
            DocumentTemplateMergeRequest mergeRequest,
            ActivityBuilder templateActivityBuilder,
            DynamicActivity templateActivity,
            int numberOfGeneratedArguments)
        {
            List<Dictionary<string, Argument>> invokeWfArgs = [];
            Enumerable.Range(0, numberOfGeneratedArguments).ForEach(i =>
            {
                invokeWfArgs.Add([]);
            });
            HashSet<Assembly> argAssemblies = [];

            var argsToUse = mergeRequest.Workflow.Arguments.OfType<CodeWorkflowArgument>();
            // Surrounding double quotes are trimmed from default expressions, e.g. "\"abc\""
            // becomes abc; quotes are stripped from both ends, and a null expression gives a null
            // value.
            var originalWfProperties = argsToUse.ToDictionary(
                x => x.Name,
                x => new DynamicActivityProperty
                {
                    Name = x.Name,
                    Value = x.DefaultValueExpression?.Trim('\"')
                });
            var refs = TextExpression.GetReferencesForImplementation(templateActivity)
                .ToHashSet(AssemblyReferenceComparer.Instance);
            var namespaces = TextExpression.GetNamespacesForImplementation(templateActivity);
            var codeNamespaces = mergeRequest.Workflow.DocumentNamespaces.Keys;

            List<AssemblyReference> codeAssembliesRefs = [];
            argsToUse.ForEach(cwArg =>
            {
                // Resolution uses only the document's namespaces and no extra assemblies;
                // arguments whose type cannot be resolved are skipped without an error.
                var argType = TypeResolver.ResolveType(cwArg.TypeInfo.TypeName(), codeNamespaces, Array.Empty<Assembly>());
                if (argType is not null)
                {
                    Enumerable.Range(0, numberOfGeneratedArguments).ForEach(i =>
                    {
                        var arg = AddArgument(cwArg, argType, originalWfProperties[cwArg.Name], mergeRequest, templateActivityBuilder, argAssemblies);
                        invokeWfArgs[i].Add(cwArg.Name, arg);
                    });
                    codeAssembliesRefs.Add(argType.Assembly);
                }
            });
            // Adds only those code-document namespaces that actually appear in the assemblies of
            // the resolved argument types.
            var usedCodeNamespaces = codeNamespaces.Intersect(GetNamespacesForAssemblies(codeAssembliesRefs));
            var newNamespaces = namespaces.Union(usedCodeNamespaces).Distinct();

            refs.UnionWith(codeAssembliesRefs);

            TextExpression.SetNamespacesForImplementation(templateActivityBuilder, newNamespaces.ToArray());
            TextExpression.SetReferencesForImplementation(templateActivityBuilder, refs.ToArray());
            
            return new AddArgumentsResult(invokeWfArgs, argAssemblies);
        }

        /// <summary>
        /// Loads every type of each assembly, which can be costly for large assemblies; the set
        /// removes namespaces repeated across assemblies.
        /// </summary>
        private static IEnumerable<string> GetNamespacesForAssemblies(List<AssemblyReference> assembliesRefs)
        {
            HashSet<string> result = [];
            foreach (var asmbRef in assembliesRefs)
            {
                result.AddRange(asmbRef.Assembly.GetTypes().Select(t => t.Namespace).Distinct());
            }
            return result;
        }

        /// <summary>
        /// Finds every placeholder and its parent, requires at least one placeholder and requires
        /// every parent to be a Sequence, then pairs each placeholder with the shared
        /// implementation activity.
        /// </summary>
        private static List<ExecutionTemplateParseResult> ParseExecutionTemplate(
            DynamicActivity templateActivity,
            string templateClassName,
            string templatePath)
        {
            // Each tuple holds the parent in Item1 and the activity in Item2, as the later filters
            // read them.
            var parentedActivities = templateActivity.GetActivitiesWithParent(true).ToArray();
            var activitiesPlaceholders = parentedActivities
                .Where(a => a.Item2.GetType().FullName == PlaceholderActivityType)
                .ToArray();

            if (activitiesPlaceholders.Length == 0 || parentedActivities.Length == 0)
            {
                throw new InvalidPlaceholderException(string.Format(
                    Resources.TemplatedWorkflowBuilder_NoPlaceholder,
                    templatePath));
            }
            // Placeholders are later replaced by index inside the parent's Activities collection,
            // which only works for a Sequence.
            if (activitiesPlaceholders.Any(a => a.Item1 is not Sequence))
            {
                throw new InvalidPlaceholderException(string.Format(
                    Resources.TemplatedWorkflowBuilder_PlaceholdersOutsideOfSequence,
                    templatePath));
            }

            var implementation = GetImplementationActivity(templateActivity, templateClassName, parentedActivities);

            var executionTemplateParseResults = new List<ExecutionTemplateParseResult>();
            activitiesPlaceholders.ForEach(pair =>
            {
                var (parent, placeholder) = pair;
                executionTemplateParseResults.Add(new ExecutionTemplateParseResult(
                    implementation,
                    (Sequence)parent,
                    placeholder));
            });

            return executionTemplateParseResults;
        }

        /// <summary>
        /// Preference order: the activity whose DisplayName equals the template class name, then
        /// the first Sequence in walk order, then the last direct child of the template activity.
        /// </summary>
        private static Activity GetImplementationActivity(
            DynamicActivity templateActivity,
            string templateClassName,
            (Activity, Activity)[] parentedActivities)
        {
            var implementation = parentedActivities
                .Select(a => a.Item2)
                .FirstOrDefault(a => a.DisplayName == templateClassName)
                ?? parentedActivities
                    .Select(a => a.Item2)
                    .FirstOrDefault(a => a is Sequence);
            // Last throws InvalidOperationException if the template activity has no direct
            // children at this point.
            implementation ??= parentedActivities
                .Where(p => p.Item1 == templateActivity)
                .Last().Item2;
            return implementation;
        }

        /// <summary>
        /// Creates an Argument of the workflow argument's direction, declares or updates the
        /// matching builder property, and gives the argument an expression activity chosen by
        /// expression language and direction.
        /// </summary>
        private static Argument AddArgument(
            WorkflowArgument wfArgument,
            Type argType,
            DynamicActivityProperty originalProperty,
            DocumentTemplateMergeRequest mergeRequest,
            ActivityBuilder templateActivityBuilder,
            HashSet<Assembly> argAssemblies)
        {
            var argument = Argument.Create(argType, wfArgument.GetArgumentDirection());
            // The property type is the argument's runtime type, e.g. InArgument<int> for an In
            // argument of type int.
            AddActivityBuilderArgument(
                wfArgument,
                originalProperty,
                mergeRequest,
                templateActivityBuilder,
                argument.GetType());

            // The open generic expression type is closed over the argument type and receives the
            // argument name as its only constructor argument.
            var expressionActivity = (ActivityWithResult)Activator.CreateInstance(
                ArgumentExpressionTypeResolver.GetTargetType(mergeRequest.ExpressionLanguage, argument.Direction)
                    .MakeGenericType(argType),
                wfArgument.Name);

            argument.Expression = expressionActivity;
            var argExpressionAssembly = expressionActivity.GetType().Assembly;
            // The expression's assembly and its result type's assembly are both recorded so the
            // writer can reference them.
            argAssemblies.AddIfNotExists(argExpressionAssembly);
            argAssemblies.AddIfNotExists(expressionActivity.ResultType.Assembly);
            return argument;
        }

        /// <summary>
        /// Keeps a single builder property per name: adds it if missing, overwrites the value if
        /// the type matches, and throws if the template already declares that name with another
        /// type.
        /// </summary>
        private static void AddActivityBuilderArgument(
            WorkflowArgument wfArgument,
            DynamicActivityProperty originalProperty,
            DocumentTemplateMergeRequest mergeRequest,
            ActivityBuilder templateActivityBuilder,
            Type argValType)
        {
            var generatedWorkflowProperty = templateActivityBuilder.Properties.FirstOrDefault(
                p => p.Name == wfArgument.Name);
            if (generatedWorkflowProperty is null)
            {
                generatedWorkflowProperty = new DynamicActivityProperty
                {
                    Type = argValType, Name = wfArgument.Name, Value = originalProperty.Value
                };
                templateActivityBuilder.Properties.Add(generatedWorkflowProperty);
            }
            else if (generatedWorkflowProperty.Type == argValType)
            {
                generatedWorkflowProperty.Value = originalProperty.Value;
            }
            else
            {
                // Example: the template declares in_Config as InArgument<string> while the
                // workflow declares it as InArgument<int>, so the merge stops here.
                throw new InvalidArgumentException(
                    String.Format(
                        Resources.TemplatedWorkflowBuilder_InvalidArgumentType,
                        wfArgument.Name,
                        mergeRequest.Workflow.RelativePath,
                        generatedWorkflowProperty.Type.FullName,
                        argValType.FullName));
            }

            // Attributes are merged without duplicates, so repeated calls for the same argument
            // leave the list unchanged.
            originalProperty.Attributes?.ForEach(a =>
            {
                if (!generatedWorkflowProperty.Attributes.Contains(a))
                {
                    generatedWorkflowProperty.Attributes.Add(a);
                }
            });
        }

        /// <summary>
        /// Swaps the placeholder for an invoke of the workflow at the same position; if the
        /// placeholder is no longer in the sequence the call does nothing.
        /// </summary>
        private static void ReplacePlaceholderWithInvoke(
            ILoggingScope loggingScope,
            string invokedWfPath,
            Sequence sequence,
            Activity placeholderActivity,
            Dictionary<string, Argument> arguments,
            bool invokeIsolated)
        {
            var replacedActivityIndex = sequence.Activities.IndexOf(placeholderActivity);
            if (replacedActivityIndex == -1)
            {
                return;
            }
            var invokeActivity = InvokeWorkflowFactory.Instance.TryCreateInvokeActivityWithArguments(
                invokedWfPath,
                arguments);

            // The flag is only applied when isolation is requested, so the invoke's own default is
            // kept otherwise.
            if (invokeIsolated)
                TrySetInvokeIsolatedFlag(loggingScope, invokedWfPath, invokeIsolated, invokeActivity);

            // Removing and then inserting at the same index keeps the invoke in the placeholder's
            // place among its siblings.
            sequence.Activities.RemoveAt(replacedActivityIndex);
            sequence.Activities.Insert(replacedActivityIndex, invokeActivity);

            // The placeholder's view-state id is carried over so the invoke keeps the
            // placeholder's designer data.
            var viewStateIdRef = WorkflowViewState.GetIdRef(placeholderActivity);
            if (!string.IsNullOrEmpty(viewStateIdRef))
            {
                WorkflowViewState.SetIdRef(invokeActivity, viewStateIdRef);
            }
        }

        /// <summary>
        /// A missing property makes SetValue fail on a null PropertyInfo; that and any other
        /// exception is logged as an error, and the merge goes on without the flag.
        /// </summary>
        private static void TrySetInvokeIsolatedFlag(ILoggingScope loggingScope, string workflowPath, bool invokeIsolated, Activity invokeActivity)
        {
            try
            {
                var unsafePropertyInfo = invokeActivity.GetType().GetProperty(InvokeWorkflowUnsafePropertyName, BindingFlags.Instance | BindingFlags.Public);
                unsafePropertyInfo.SetValue(invokeActivity, invokeIsolated);
            }
            catch (Exception)
            {
                loggingScope.WriteError(String.Format(Resources.TemplatedWorkflowBuilder_FailedToSetIsolatedInvocation, workflowPath));
            }
        }

        /// <summary>
        /// Any existing property with this name, e.g. one declared by the template, is removed
        /// first, so the builder always ends with one In string property set to the escaped
        /// relative path.
        /// </summary>
        private static void AddImplicitArguments(
            string relativeWfPath,
            ActivityBuilder templateActivityBuilder)
        {
            templateActivityBuilder.Properties.Remove(InvokeWorkflowNameVariable);

            var invokedWorkflowNameArgument = Argument.Create(typeof(string), ArgumentDirection.In);
            invokedWorkflowNameArgument.Expression = new Literal<string>(relativeWfPath.Replace(@"\", @"\\"));
            templateActivityBuilder.Properties.Add(new DynamicActivityProperty
            {
                Name = InvokeWorkflowNameVariable, Type = typeof(InArgument<string>), Value = invokedWorkflowNameArgument
            });
        }

        /// <summary>
        /// InvokeWorkflowArguments is indexed like the parse results, plus one trailing list for
        /// API templates; ReferencedAssemblies is passed to the writer.
        /// </summary>
        private record AddArgumentsResult(
            List<Dictionary<string, Argument>> InvokeWorkflowArguments,
            HashSet<Assembly> ReferencedAssemblies);
        
        /// <summary>
        /// Implementation is the same for every placeholder of a template; Sequence is the
        /// placeholder's direct parent.
        /// </summary>
        private record ExecutionTemplateParseResult(
            Activity Implementation,
            Sequence Sequence,
            Activity Placeholder);
    }
}
