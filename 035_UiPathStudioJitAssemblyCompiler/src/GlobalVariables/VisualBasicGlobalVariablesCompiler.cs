/*
 * Produces Visual Basic source for global variables and constants and compiles it with Roslyn.
 * Definitions are split by their Constant flag, and each part is rendered through its own
 * StringTemplate into a module. GlobalVariables gets a backing field and a read-write property per
 * variable that raises a change event, while GlobalConstants gets a backing field and a read-only
 * property per constant. The two parsed syntax trees are compiled as a library against metadata
 * references built from the dependency assemblies, with type-name resolution supplied by the base
 * compiler.
 */
using StringTemplate = Antlr4.StringTemplate.Template;
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Reflection;
using System.Text;
using UiPath.Studio.Analytics.Contracts;
using UiPath.Studio.JitAssemblyCompiler.AssemblyManagement.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.GlobalVariables.Interfaces;
using UiPath.Studio.Shared.Assemblies;
using UiPath.Studio.Shared.Converters;
using UiPath.Shared;
using UiPath.Studio.Shared.Utilities;

using UiPath.Project;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables
{
    internal sealed class VisualBasicGlobalVariablesCompiler : GlobalVariablesCompiler
    {
        /// <summary>
        /// Arguments are forwarded to the base compiler, which takes the assembly container before
        /// the type dependency resolver.
        /// </summary>
        public VisualBasicGlobalVariablesCompiler(
            IFileSystem fileSystem,
            ITypeDependencyResolver typeDependencyResolver,
            IAssemblyContainer assemblyContainer = null,
            Func<ITelemetryProvider> telemetryProviderFunc = null)
            : base(fileSystem, assemblyContainer, typeDependencyResolver, telemetryProviderFunc)
        {
        }

        /// <summary>
        /// Passed to GetTypeFullName for every type name this class writes.
        /// </summary>
        protected override ExpressionLanguage ExpressionLanguage => ExpressionLanguage.VisualBasic;

        /// <summary>
        /// Text in angle brackets is read by StringTemplate as a placeholder; imports, members and
        /// properties are filled in GetSyntaxTrees. SetIfChanged takes the incoming value first and
        /// the backing field by reference, copies the value only when the two differ, and returns
        /// whether it did. ForceNotifyPropertyChanged raises the event with a property's current
        /// value and does nothing for an unknown name.
        /// </summary>
        protected override string GlobalVariablesTemplate => """

            <imports>

            Namespace GlobalVariablesNamespace
                Public Module GlobalVariables
                    Private Delegate Sub PropertyChangedHandler(ByVal propertyName As String, ByVal propertyValue As Object)
                    Private Event PropertyChanged As PropertyChangedHandler

            		<members>

            		<properties>

                    Friend Function SetIfChanged(Of T)(ByVal value As T, ByRef newValue As T) As Boolean
                        If value Is Nothing And newValue Is Nothing Then
                            Return False
                        End If
                        If value Is Nothing And newValue IsNot Nothing Then
                            newValue = value
                            Return True
                        End If

                        If Not value.Equals(newValue) Then
                            newValue = value
                            Return True
                        End If

                        Return False
                    End Function

                    Friend Sub SubscribeToPropertyChanged(ByVal callback As Action(Of String, Object))
                        AddHandler PropertyChanged, Sub(name, value)
                                                        callback(name, value)
                                                    End Sub
                    End Sub

                    Friend Sub ForceNotifyPropertyChanged(ByVal propertyName as String)
                        Dim [property] = GetType(GlobalVariables).GetProperty(propertyName, BindingFlags.[Public] Or BindingFlags.[Static])
                        If [property] IsNot Nothing Then
                            RaiseEvent PropertyChanged(propertyName, [property].GetValue(Nothing))
                        End If
                    End Sub

                End Module
            End Namespace

            """;

        /// <summary>
        /// Constants get no event and no helpers, only fields and read-only properties.
        /// </summary>
        protected override string GlobalConstantsTemplate => """

            <imports>

            Namespace GlobalConstantsNamespace
                Public Module GlobalConstants
            		<members>

            		<properties>
                End Module
            End Namespace

            """;

        protected override Compilation CreateCompilation(string assemblyName, IEnumerable<SyntaxTree> syntaxTrees, IEnumerable<Assembly> dependencies)
        {
            // Metadata references come from the dependency assemblies passed in.
            IEnumerable<MetadataReference> metadataReferences = this.GetMetadataReferences(dependencies);

            // Positional options give a library output, Option Strict Off so the generated code
            // may use implicit narrowing conversions and late binding, Release optimization and
            // default diagnostic reporting; the remaining positions keep their literal values.
            VisualBasicCompilationOptions compilationOptions =
            new VisualBasicCompilationOptions(
                OutputKind.DynamicallyLinkedLibrary,
                null,
                null,
                "Script",
                null,
                null,
                OptionStrict.Off,
                true,
                true,
                false,
                null,
                true,
                OptimizationLevel.Release,
                true,
                null,
                null,
                default(System.Collections.Immutable.ImmutableArray<System.Byte>),
                default(System.Boolean?),
                default(Microsoft.CodeAnalysis.Platform),
                ReportDiagnostic.Default,
                null,
                true,
                false,
                null,
                null,
                null,
                null,
                null,
                false,
                false,
                default(MetadataImportOptions));

            // WithOptions replaces the default options that Create would otherwise use.
            return VisualBasicCompilation.Create(
                assemblyName,
                syntaxTrees,
                metadataReferences).WithOptions(compilationOptions);
        }

        /// <summary>
        /// Returns two trees, variables first and constants second, each with only the imports its
        /// own definitions need.
        /// </summary>
        protected override IEnumerable<SyntaxTree> GetSyntaxTrees(IEnumerable<GlobalVariableDefinition> globalVariables)
        {
            // Filtered lazily, so the filter runs again whenever a helper enumerates it.
            var globalVariablesDefinitions = globalVariables.Where(v => !v.Constant);

            var stringTemplate = new StringTemplate(GlobalVariablesTemplate);

            var importDefinitions = CreateImportDefinitions(globalVariablesDefinitions);
            var membersDefinition = CreateMembersDefinition(globalVariablesDefinitions);
            var propertiesDefinitions = CreatePropertiesDefinition_GetSet(globalVariablesDefinitions);

            stringTemplate.Add("imports", importDefinitions);
            stringTemplate.Add("members", membersDefinition);
            stringTemplate.Add("properties", propertiesDefinitions);
            // Parsing does not throw on bad Visual Basic; errors stay in the tree's diagnostics.
            var variablesSyntaxTree = VisualBasicSyntaxTree.ParseText(stringTemplate.Render());

            var globalConstantsDefinitions = globalVariables
                .Where(v => v.Constant);

            var constantsStringTemplate = new StringTemplate(GlobalConstantsTemplate);

            var constantsImportDefinitions = CreateImportDefinitions(globalConstantsDefinitions);
            var constantsMembersDefinition = CreateMembersDefinition(globalConstantsDefinitions);
            var constantsPropertiesDefinitions = CreatePropertiesDefinition_Get(globalConstantsDefinitions);

            constantsStringTemplate.Add("imports", constantsImportDefinitions);
            constantsStringTemplate.Add("members", constantsMembersDefinition);
            constantsStringTemplate.Add("properties", constantsPropertiesDefinitions);
            // Rendered even when there are no constants, giving an empty GlobalConstants module.
            var constantsSyntaxTree = VisualBasicSyntaxTree.ParseText(constantsStringTemplate.Render());

            return new[] { variablesSyntaxTree, constantsSyntaxTree };
        }

        protected override string CreateImportDefinitions(IEnumerable<GlobalVariableDefinition> globalVariables)
        {
            var stringBuilder = new StringBuilder();
            IEnumerable<string> namespaces = GetNamespaces(globalVariables);
            foreach (var ns in namespaces)
            {
                // Writes one Imports line per namespace returned by GetNamespaces, in that order.
                stringBuilder.AppendLine($"Imports {ns}");
            }

            return stringBuilder.ToString();
        }

        private string CreateMembersDefinition(IEnumerable<GlobalVariableDefinition> globalVariables)
        {
            var stringBuilder = new StringBuilder();
            foreach (var globalVariable in globalVariables)
            {
                // The backing field gets a leading underscore: a variable Count gives "Private
                // _Count as" followed by its full type name.
                var variableDeclaration = $"Private _{globalVariable.Name} as {GetTypeFullName(globalVariable, ExpressionLanguage)}";
                if (globalVariable.Expression != null)
                {
                    if (globalVariable.IsLiteral)
                    {
                        // Doubling each quote escapes it inside a Visual Basic string literal: the
                        // text Say "hi" becomes "Say ""hi""" in the generated code.
                        var literalText = $"{globalVariable.Expression}".Replace("\"", "\"\"");
                        // The literal is converted at run time by the type's TypeDescriptor
                        // converter and cast back with CType. For a literal 5 on an integer type,
                        // this reads ConvertFromString("5") and then casts the result to that
                        // type.
                        variableDeclaration +=
                            @$" = CType(System.ComponentModel.TypeDescriptor.GetConverter(GetType({GetTypeFullName(globalVariable, ExpressionLanguage)}))?.ConvertFromString(""{literalText}""), {GetTypeFullName(globalVariable, ExpressionLanguage)})";
                    }
                    else
                    {
                        // Non-literal expressions are pasted in unchanged as Visual Basic source,
                        // so they must already be valid code for a field initializer.
                        variableDeclaration += $" = {globalVariable.Expression}";
                    }
                }
                else
                {
                    // Without an expression the field starts as Nothing, the type's default.
                    variableDeclaration += $" = Nothing";
                }

                stringBuilder.AppendLine(variableDeclaration);
            }

            return stringBuilder.ToString();
        }

        private string CreatePropertiesDefinition_GetSet(IEnumerable<GlobalVariableDefinition> globalVariables)
        {
            var stringBuilder = new StringBuilder();
            foreach (var globalVariable in globalVariables)
            {
                var globalVariableType = GetTypeFullName(globalVariable, ExpressionLanguage);
                // The setter calls SetIfChanged with the incoming value and the field by
                // reference, and raises PropertyChanged with the property's name only when the
                // stored value changed. Assigning 5 to a property already holding 5 raises
                // nothing.
                var propertyDefinition =
                    $"""
                    Public Property {globalVariable.Name} as {globalVariableType}
                                                            Get
                                                                Return _{globalVariable.Name}
                                                            End Get
                                                            Set(ByVal value as {globalVariableType})
                                                                If (SetIfChanged(value, _{globalVariable.Name})) Then
                                                                    RaiseEvent PropertyChanged(nameof({globalVariable.Name}), value)
                                                                End If
                                                            End Set
                                                        End Property
                    """;
                stringBuilder.AppendLine(propertyDefinition);
            }

            return stringBuilder.ToString();
        }

        private string CreatePropertiesDefinition_Get(IEnumerable<GlobalVariableDefinition> globalConstants)
        {
            var stringBuilder = new StringBuilder();
            foreach (var globalVariable in globalConstants)
            {
                var globalVariableType = GetTypeFullName(globalVariable, ExpressionLanguage);
                // Constants expose only a getter, so outside code can only read the value set by
                // the field initializer.
                var propertyDefinition =
                    $"""
                    Public ReadOnly Property {globalVariable.Name} as {globalVariableType}
                                                            Get
                                                                Return _{globalVariable.Name}
                                                            End Get
                                                        End Property
                    """;
                stringBuilder.AppendLine(propertyDefinition);
            }

            return stringBuilder.ToString();
        }
    }
}
