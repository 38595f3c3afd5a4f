/*
 * Adds binding support to a compiled workflow activity in two passes. ApplyPreParse adds string
 * in-arguments to the ActivityBuilder for each connection binding and for the values of its
 * sub-bindings. ApplyPostParse then edits the generated C# syntax tree: it adds using directives,
 * helper methods from BindingsMethodGenerator, an UpdateBindingsFromUserInput method and
 * resource-key properties to the first class in the tree. The updater method is built as source
 * text, with one if-block per activity id that either assigns activity properties or fills the
 * arguments of an invoking activity. The connection resource-key properties refer by name to
 * arguments that ApplyPreParse added.
 */
using System;
using System.Activities;
using System.Activities.Expressions;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using UiPath.ActivityCompiler.Bindings.Interfaces;
using UiPath.ActivityCompiler.CompilerV2;
using UiPath.ActivityCompiler.Utils;
using UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings;

namespace UiPath.ActivityCompiler.Bindings
{
    /// <summary>
    /// Keeps only the bindings collection given at construction. Each method filters that
    /// collection by the workflow relative path it is passed, so one instance can serve several
    /// workflows.
    /// </summary>
    internal class BindingsInjector : IBindingsInjector
    {
        private const string BindingsUpdaterFuncName = "UpdateBindingsFromUserInput";
        /// <summary>
        /// Separates an invoked-activity prefix in a mapped property name. BuildBindingAssignment
        /// keeps only the text after the last occurrence.
        /// </summary>
        private const string InvokedActivitySeparator = "__";
        private readonly IReadOnlyCollection<WorkflowBindings> _workflowBindings;

        public BindingsInjector(IReadOnlyCollection<WorkflowBindings> workflowBindings)
        {
            _workflowBindings = workflowBindings;
        }

        /// <summary>
        /// Each connection binding, and each value of each of its sub-bindings, becomes an
        /// InArgument&lt;string&gt; property named after its GeneratedName. Only the first property
        /// added for a sub-binding is marked required and given that value's display name; later
        /// values of the same sub-binding get no attributes.
        /// </summary>
        public void ApplyPreParse(string wfRelativePath, ActivityBuilder activityBuilder)
        {
            var bindingsPerActivity = BindingUtils.GroupByActivityId(wfRelativePath, _workflowBindings);

            foreach (var bindings in bindingsPerActivity)
            {
                foreach (var binding in bindings)
                {
                    activityBuilder.Properties.Add(new DynamicActivityProperty
                    {
                        Name = binding.GeneratedName,
                        Type = typeof(InArgument<string>)
                    });

                    foreach (var subBinding in binding.SubBindings)
                    {
                        bool attributesAdded = false;
                        foreach (var bindingProperty in subBinding.Value)
                        {
                            activityBuilder.Properties.Add(new DynamicActivityProperty
                            {
                                Name = bindingProperty.Value.GeneratedName,
                                Type = typeof(InArgument<string>)
                            });

                            if (!attributesAdded)
                            {
                                attributesAdded = true;

                                // Last() returns the property added just above, because nothing
                                // else is added between the two steps.
                                var attributes = activityBuilder.Properties.Last().Attributes;
                                attributes.Add(new RequiredArgumentAttribute());
                                attributes.Add(new DisplayNameAttribute(bindingProperty.Value.DisplayName));
                            }
                        }
                    }
                }
            }
        }

        public SyntaxTree ApplyPostParse(string wfRelativePath, SyntaxTree activitySyntaxTree, string activityDisplayName)
        {
            // AddUsings runs first and the class is then looked up on that new root. ReplaceNode
            // below only finds nodes that belong to the same tree.
            var root = activitySyntaxTree.GetCompilationUnitRoot().AddUsings(GetRequiredUsings());
            var extractStringLiteralMethod = BindingsMethodGenerator.GetExtractStringMethod();
            var updateInArgumentMethod = BindingsMethodGenerator.GetUpdateInArgumentMethod();
            var getBindingValueMethod = BindingsMethodGenerator.GetBindingValueMethod();
            var updatePropertyBasedOnValue = BindingsMethodGenerator.GeUpdatePropertyBasedOnValue();
            var bindingsUpdaterMethod = GetBindingsUpdaterMethod(wfRelativePath);
            // Only the first class declaration in the tree receives the methods and fields; any
            // other class stays unchanged.
            var classDeclaration = root.DescendantNodes().OfType<ClassDeclarationSyntax>().First();
            var editedClass = classDeclaration
                .AddMethod(extractStringLiteralMethod)
                .AddMethod(updatePropertyBasedOnValue)
                .AddMethod(bindingsUpdaterMethod)
                .AddMethod(updateInArgumentMethod)
                .AddMethod(getBindingValueMethod);
            editedClass = editedClass.AddMembers(GenerateResourceKeyFields(wfRelativePath, activityDisplayName));

            var editedRoot = root.ReplaceNode(classDeclaration, editedClass);
            // The edited tree keeps the parse options of the input tree.
            return activitySyntaxTree.WithRootAndOptions(editedRoot, activitySyntaxTree.Options);
        }

        /// <summary>
        /// Emits one key property per connection binding and one per sub-binding, in the same
        /// grouping order as ApplyPreParse. resourceIndex counts sub-bindings across all
        /// connections of the workflow and is never reset. For example, two connections with two
        /// sub-bindings each yield P0 and P1 for the first connection and P2 and P3 for the second.
        /// </summary>
        private MemberDeclarationSyntax[] GenerateResourceKeyFields(string wfRelativePath, string activityDisplayName)
        {
            var activitiesBindings = BindingUtils.GroupByActivityId(wfRelativePath, _workflowBindings);

            List<MemberDeclarationSyntax> propertyResourceKeys = new List<MemberDeclarationSyntax>();
            int resourceIndex = 0;
            foreach (var bindings in activitiesBindings)
            {
                foreach (var connectionBinding in bindings)
                {
                    var connectionGeneratedName = connectionBinding.GeneratedName;

                    propertyResourceKeys.Add(GenerateResourceKey(connectionGeneratedName, activityDisplayName));

                    foreach (var subBinding in connectionBinding.SubBindings)
                    {
                        var propertyGeneratedName = subBinding.GeneratedName;
                        propertyResourceKeys.Add(GeneratePropertyResourceKey(propertyGeneratedName, connectionGeneratedName + "_ResourceKey", activityDisplayName, resourceIndex++)); 
                    }
                }
            }

            return propertyResourceKeys.ToArray();
        }

        /// <summary>
        /// The generated property computes its value at run time from the parent connection's key
        /// property, the activity's DisplayName and a fixed index. For example, parent key "abc",
        /// DisplayName "Send" and index 2 give "abc.Send.P2".
        /// </summary>
        private static MemberDeclarationSyntax GeneratePropertyResourceKey(string generatedPropertyName, string parentConnectionField, string activityDisplayName, int resourceIndex)
        {
            var resourceKeyName = generatedPropertyName + "_ResourceKey";
            return SyntaxFactory.ParseMemberDeclaration(
                $"public {AssemblyAlias.SystemAlias()}::System.String {resourceKeyName} => {parentConnectionField} + \".\" + this.DisplayName + \".\" + \"P\" + {resourceIndex};");
        }

        /// <summary>
        /// The fallback literal embeds a GUID drawn at compile time, so it changes on every
        /// compilation but stays fixed within the compiled type. At run time the property returns
        /// that literal when ExtractStringLiteral yields null or empty for the connection argument.
        /// Otherwise it returns the extracted literal followed by the activity's DisplayName.
        /// </summary>
        private static MemberDeclarationSyntax GenerateResourceKey(string generatedPropertyName, string activityDisplayName)
        {
            var resourceKeyValue = $"{generatedPropertyName}_{Guid.NewGuid()}";
            var resourceKeyName = generatedPropertyName + "_ResourceKey";
            return SyntaxFactory.ParseMemberDeclaration(
                $"public {AssemblyAlias.SystemAlias()}::System.String {resourceKeyName} => {AssemblyAlias.SystemAlias()}::System.String.IsNullOrEmpty(ExtractStringLiteral({generatedPropertyName})) ? \"{resourceKeyValue}\" : ExtractStringLiteral({generatedPropertyName}) + this.DisplayName;");
        }

        /// <summary>
        /// These namespaces are added to the compilation unit so the injected helper and updater
        /// methods can use them.
        /// </summary>
        private static IEnumerable<string> GetRequiredUsings()
        {
            return new List<string>
            {
                "System.Activities",
                "System.Activities.Expressions",
                "System.Reflection",
                "System.Linq",
            };
        }

        /// <summary>
        /// The template declares the method inside a wrapper class. Only the parsed method
        /// declaration is returned and attached to the activity class.
        /// </summary>
        private MethodDeclarationSyntax GetBindingsUpdaterMethod(string wfRelativePath)
        {
            var bindingsUpdaterMethodCode = GetBindingsUpdaterCodeTemplate(wfRelativePath);
            return bindingsUpdaterMethodCode.GetMethodDeclarationSyntax();
        }

        /// <summary>
        /// Emits one if-block per activity id in the workflow. If the activity's id appears among
        /// the invoked-activity entries of any of its bindings, it gets the invoke variant, which
        /// fills the invoked activity's arguments. All other activities get direct property
        /// assignments.
        /// </summary>
        internal string GetBindingsUpdaterCodeTemplate(string wfRelativePath)
        {
            var bindingsPerWorkflow =
                BindingUtils.GetBindingsForWorkflow(wfRelativePath, _workflowBindings);
            var bindingsPerActivity = BindingUtils.GroupByActivityId(bindingsPerWorkflow);

            var templateBuilder = new StringBuilder();
            foreach (var (activityId, bindings) in bindingsPerActivity.Select(kv => (kv.Key, kv.Value)))
            {
                var handler = bindings.SelectMany(b => b.InvokedActivitiesDictionary).Select(ib => ib.ActivityId).Contains(activityId)
                    ? InvokeActivityUpdaterCode((activityId, bindings))
                    : GenericActivityUpdaterCode((activityId, bindings));
                templateBuilder.Append(handler);
            }

            return GenerateBindingsUpdaterCodeTemplate(templateBuilder.ToString());
        }

        /// <summary>
        /// The generated block compares kv.Value, the id side of an IdRefDictionary entry, with
        /// this activity id. It then binds kv.Key as dynamic before the assignments run.
        /// </summary>
        private string GenericActivityUpdaterCode((string activityId, List<Binding> bindings) bindingsPerActivity)
        {
            var activityId = bindingsPerActivity.activityId;
            var statement = $@"
                if ( kv.Value == ""{activityId}"" ) {{
                    dynamic activity = kv.Key;
                    {BuildBindingsAssignments(bindingsPerActivity.bindings)}
                }}
            ";
            return statement;
        }

        /// <summary>
        /// A ScalarResource binding produces a single assignment, using the first value's mapped
        /// property and the binding's own generated name as the dictionary key. Any other binding
        /// produces one assignment per value, each keyed by that value's generated name.
        /// </summary>
        private string BuildBindingsAssignments(List<Binding> bindingsPerActivity)
        {
            var inArgs = new List<string>();
            foreach (var binding in bindingsPerActivity)
            {
                if (binding.Type == BindingType.ScalarResource)
                {
                    inArgs.Add(BuildBindingAssignment("activity", binding.Value.First().Value.MappedPropertyName, binding.GeneratedName));
                }
                else
                {
                    foreach (var prop in binding.Value)
                    {
                        inArgs.Add(BuildBindingAssignment("activity", prop.Value.MappedPropertyName, prop.Value.GeneratedName));
                    }
                }

            }

            return string.Join(Environment.NewLine, inArgs);
        }

        /// <summary>
        /// A name such as "Invoke__Inner__Conn" is reduced to "Conn"; a name without the separator
        /// passes through unchanged. When the user-input dictionary lacks the key, the generated
        /// call passes null to UpdateProperty instead of indexing a missing key.
        /// </summary>
        private static string BuildBindingAssignment(string activity, string innerPropertyName, string inArgument)
        {
            innerPropertyName = innerPropertyName.Contains(InvokedActivitySeparator) ? innerPropertyName.Split(new[] {InvokedActivitySeparator}, StringSplitOptions.None).Last() : innerPropertyName;
            
            var statement = $@"UpdateProperty(({AssemblyAlias.SystemActivitiesAlias()}::System.Activities.Activity){activity}, ""{innerPropertyName}"",
                dictionary.ContainsKey(""{inArgument}"") ? dictionary[""{inArgument}""] : null);";
            return statement;
        }

        /// <summary>
        /// The generated code requires the activity's Arguments to be a Dictionary of string to
        /// Argument, because the cast is not checked. Each argument is then tested against the
        /// if-chain that PopulateInvokeArgumentsCode builds.
        /// </summary>
        private static string InvokeActivityUpdaterCode((string activityId, List<Binding> bindings) bindingsPerActivity)
        {
            var activityId = bindingsPerActivity.activityId;
            var statement =
                $@"
                if ( kv.Value == ""{activityId}"" ) {{
                    dynamic invokeWorkflowActivity = kv.Key;
                    var invokeArgs = ({AssemblyAlias.SystemAlias()}::System.Collections.Generic.Dictionary<{AssemblyAlias.SystemAlias()}::System.String, {AssemblyAlias.SystemActivitiesAlias()}::System.Activities.Argument>)invokeWorkflowActivity.Arguments;
                    foreach (var (argName, argValue) in invokeArgs) {{
                        {PopulateInvokeArgumentsCode(bindingsPerActivity)}
                    }}
                }}
            ";
            return statement;
        }

        /// <summary>
        /// Connections are matched to the invoked entry whose activity id equals this one. Other
        /// bindings pair their values with invoked entries by position.
        /// </summary>
        private static string PopulateInvokeArgumentsCode((string activityId, List<Binding> bindings) bindingsPerActivity)
        {
            var invokeActivityId = bindingsPerActivity.activityId;
            var sb = new StringBuilder();
            foreach (var binding in bindingsPerActivity.bindings)
            {
                if (binding.Type == BindingType.ScalarResource)
                {
                    // This is a Connection
                    sb.Append(
                        PopulateInvokeArgumentConnectionCode(binding.GeneratedName, binding,
                            invokeActivityId));
                }
                else
                {
                    var bindingValue = binding.Value;
                    for (var propIndex = 0; propIndex < bindingValue.Count; propIndex++)
                    {
                        // propIndex pairs the i-th value with the i-th invoked entry inside
                        // PopulateInvokeArgumentPropertyCode.
                        var prop = bindingValue.ToArray()[propIndex];
                        sb.Append(PopulateInvokeArgumentPropertyCode(prop.Value
                            .GeneratedName!, binding, propIndex));
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns null when no invoked entry has this activity id. StringBuilder.Append treats a
        /// null string as empty, so no statement is emitted for that connection. In the generated
        /// code, continue skips the remaining checks for the current argument.
        /// </summary>
        private static string? PopulateInvokeArgumentConnectionCode(string bindingArgument, Binding binding,
            string activityId)
        {
            var argName = binding.InvokedActivitiesDictionary.FirstOrDefault(iab => iab.ActivityId == activityId)?.InvokedPropertyName;
            if (argName == null) return null;
            
            var statement =
                $@"
                    if ( argName.Equals(""{argName}"") ) {{
                        {BindingsMethodGenerator.UpdateInArgumentMethodName}(argValue, dictionary.ContainsKey(""{bindingArgument}"") ? dictionary[""{bindingArgument}""] : null);
                        continue;
                    }}
                ";
            return statement;
        }

        /// <summary>
        /// Takes the invoked entry at propIndex without checking its activity id. ElementAt throws
        /// ArgumentOutOfRangeException when there are fewer invoked entries than values.
        /// </summary>
        private static string PopulateInvokeArgumentPropertyCode(string bindingArgument, Binding binding, int propIndex)
        {
            var argName = binding.InvokedActivitiesDictionary.ElementAt(propIndex).InvokedPropertyName;
            var statement =
                $@"
                    if ( argName.Equals(""{argName}"") ) {{
                        {BindingsMethodGenerator.UpdateInArgumentMethodName}(argValue, dictionary.ContainsKey(""{bindingArgument}"") ? dictionary[""{bindingArgument}""] : null);
                        continue;
                    }}
                ";
            return statement;
        }

        /// <summary>
        /// Places the statements inside a loop over IdRefDictionary in UpdateBindingsFromUserInput,
        /// so each activity block is checked against each entry. Type names use the alias from
        /// AssemblyAlias.SystemAlias() as their qualifier.
        /// </summary>
        private static string GenerateBindingsUpdaterCodeTemplate(string updateStatements)
        {
            var systemAlias = AssemblyAlias.SystemAlias();

            var template =
                $@"public class MyClass
            {{
                public void {BindingsUpdaterFuncName}({systemAlias}::System.Collections.Generic.Dictionary<{systemAlias}::System.String, {systemAlias}::System.String> dictionary)
                {{
                    foreach(var kv in IdRefDictionary)
                    {{
                        {updateStatements}
                    }}
                }}
            }}";
            return template;
        }
    }
}
