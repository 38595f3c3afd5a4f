/*
 * Generates C# source for two static classes from global variable definitions and compiles it with
 * Roslyn. GetSyntaxTrees splits the definitions by their Constant flag and renders one
 * StringTemplate per group from the import, member and property text built here, then parses each
 * rendering into a syntax tree. The base class's Run then resolves dependencies and calls
 * CreateCompilation to build a release DLL. Non-constant values become read/write properties that
 * raise a shared PropertyChanged event when their value changes, while constants become get-only
 * properties. Both trees are produced on every call, so an empty group still yields an empty
 * class.
 */
using StringTemplate = Antlr4.StringTemplate.Template;
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis;
using UiPath.Project;
using UiPath.Project.Extensions;
using UiPath.Shared;
using UiPath.Studio.Analytics.Contracts;
using UiPath.Studio.JitAssemblyCompiler.GlobalVariables;
using UiPath.Studio.Shared.Assemblies;
using UiPath.Studio.CodedWorkflow.Shared.Services;
using UiPath.Studio.JitAssemblyCompiler.GlobalVariables.Interfaces;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables
{
    internal sealed class CSharpGlobalVariablesCompiler : GlobalVariablesCompiler
    {
        protected override ExpressionLanguage ExpressionLanguage => ExpressionLanguage.CSharp;

        /// <summary>
        /// StringTemplate fills the imports, members and properties holes. The generic brackets in
        /// SetIfChanged\&lt;T&gt; and Action\&lt;string, object&gt; are escaped with a backslash so
        /// the engine does not read them as holes. SetIfChanged takes the incoming value first and
        /// the backing field by ref. If both are null it returns false. If the incoming value is
        /// null and the field is not, it clears the field to default and returns true. Otherwise
        /// Equals decides whether the field is overwritten. ForceNotifyPropertyChanged reads the
        /// named public static property by reflection and raises the event with its current value;
        /// it does nothing for an unknown name.
        /// </summary>
        protected override string GlobalVariablesTemplate => @"
<imports>

namespace GlobalVariablesNamespace
{
    public static class GlobalVariables
    {
        private delegate void PropertyChangedHandler(string propertyName, object propertyValue);
        private static event PropertyChangedHandler PropertyChanged;

		<members>

		<properties>

        internal static bool SetIfChanged\<T>(T value, ref T newValue)
        {
            if (value == null && newValue == null)
            {
                return false;
            }

            if (value == null && newValue != null)
            {
                newValue = default(T);
                return true;
            }

            if (!value.Equals(newValue))
            {
                newValue = value;
                return true;
            }

            return false;
        }

        internal static void SubscribeToPropertyChanged(Action\<string, object> callback)
        {
            PropertyChanged += (name, value) => { callback(name, value); };
        }

        internal static void ForceNotifyPropertyChanged(string propertyName)
        {
            var property = typeof(GlobalVariables).GetProperty(propertyName, BindingFlags.Public | BindingFlags.Static);
            if (property is not null)
            {
                PropertyChanged?.Invoke(propertyName, property.GetValue(null));
            }
        }
    }
}";
        
        /// <summary>
        /// Constants get the same imports and backing fields but no event or helper methods,
        /// because their properties have no setter.
        /// </summary>
        protected override string GlobalConstantsTemplate => @"
<imports>

namespace GlobalConstantsNamespace
{
    public static class GlobalConstants
    {
		<members>

		<properties>
    }
}";

        public CSharpGlobalVariablesCompiler(
            IFileSystem fileSystem,
            ITypeDependencyResolver typeDependencyResolver,
            IAssemblyContainer assemblyContainer = null,
            Func<ITelemetryProvider> telemetryProviderFunc = null)
            : base(fileSystem, assemblyContainer, typeDependencyResolver, telemetryProviderFunc)
        {
        }

        protected override IEnumerable<SyntaxTree> GetSyntaxTrees(IEnumerable<GlobalVariableDefinition> globalVariables)
        {
            // The Where is lazy and is enumerated again by each Create* call that receives it.
            var gvs = globalVariables.Where(v => !v.Constant);

            var gvt = new StringTemplate(GlobalVariablesTemplate);
            var gvImports = CreateImportDefinitions(gvs);
            var gvMembers = CreateMembersDefinition(gvs);
            var gvProperties = CreatePropertiesDefinition_GetSet(gvs);

            gvt.Add("imports", gvImports);
            gvt.Add("members", gvMembers);
            gvt.Add("properties", gvProperties);

            var gvTree = CSharpSyntaxTree.ParseText(gvt.Render());

            var gcs = globalVariables.Where(v => v.Constant);

            var gct = new StringTemplate(GlobalConstantsTemplate);
            var gcImports = CreateImportDefinitions(gcs);
            var gcMembers = CreateMembersDefinition(gcs);
            var gcProperties = CreatePropertiesDefinition_Get(gcs);

            gct.Add("imports", gcImports);
            gct.Add("members", gcMembers);
            gct.Add("properties", gcProperties);

            var gcTree = CSharpSyntaxTree.ParseText(gct.Render());

            return new[] { gvTree, gcTree };
        }

        /// <summary>
        /// Emits one using directive per distinct namespace from GetNamespaces. That list always
        /// contains System and System.Reflection, which the variables template needs for Action and
        /// BindingFlags.
        /// </summary>
        protected override string CreateImportDefinitions(IEnumerable<GlobalVariableDefinition> globalVariables)
        {
            var result = new StringBuilder();

            foreach (var ns in GetNamespaces(globalVariables))
            {
                result.AppendLine($"using {ns};");
            }

            return result.ToString();
        }

        /// <summary>
        /// For a variable named Total, the property reads _Total, and its setter calls
        /// SetIfChanged(value, ref _Total). It raises PropertyChanged with "Total" and the new
        /// value only when that call returns true.
        /// </summary>
        private string CreatePropertiesDefinition_GetSet(IEnumerable<GlobalVariableDefinition> globalVariables)
        {
            var result = new StringBuilder();

            foreach (var variable in globalVariables)
            {
                result.AppendLine($@"public static {GetTypeFullName(variable, ExpressionLanguage.CSharp)} {variable.Name}
        {{
            get => _{variable.Name};
            set
            {{
                if (SetIfChanged(value, ref _{variable.Name}))
                    PropertyChanged?.Invoke(nameof({variable.Name}), value);
            }}
        }}");
            }

            return result.ToString();
        }

        private string CreatePropertiesDefinition_Get(IEnumerable<GlobalVariableDefinition> globalConstants)
        {
            var result = new StringBuilder();

            foreach (var variable in globalConstants)
            {
                result.AppendLine($@"public static {GetTypeFullName(variable, ExpressionLanguage.CSharp)} {variable.Name}
        {{
            get => _{variable.Name};
        }}");
            }

            return result.ToString();
        }

        /// <summary>
        /// Builds one private static backing field per definition, named with a leading underscore
        /// to match the property text. A null Expression gives default. A non-literal Expression is
        /// pasted verbatim as C# initializer code.
        /// </summary>
        private string CreateMembersDefinition(IEnumerable<GlobalVariableDefinition> globalVariables)
        {
            var result = new StringBuilder();

            foreach (var variable in globalVariables)
            {
                var member = "private static " + GetTypeFullName(variable, ExpressionLanguage.CSharp) + " _" + variable.Name;
                if (variable.Expression != null)
                {
                    if (variable.IsLiteral)
                    {
                        // SymbolDisplay.FormatLiteral writes the Expression as a quoted C# string
                        // literal, so literal 5 becomes "5". That string is converted when the
                        // type initializes, through the TypeDescriptor converter for the field's
                        // type, and the result is then cast.
                        member += $" = ({GetTypeFullName(variable, ExpressionLanguage.CSharp)}) System.ComponentModel.TypeDescriptor.GetConverter(typeof({GetTypeFullName(variable, ExpressionLanguage.CSharp)}))?.ConvertFromString({SymbolDisplay.FormatLiteral(variable.Expression, true)});";
                    }
                    else
                    {
                        member = member + " = " + variable.Expression + ";";
                    }
                }
                else
                {
                    member += " = default;";
                }

                result.AppendLine(member);
            }

            return result.ToString();
        }

        /// <summary>
        /// Compiles to a library with Release optimization. References come from
        /// GetMetadataReferences, and the metadata reference resolver comes from the coded-workflow
        /// load context.
        /// </summary>
        protected override Compilation CreateCompilation(string assemblyName, IEnumerable<SyntaxTree> syntaxTrees, IEnumerable<Assembly> dependencies)
        {
            var references = GetMetadataReferences(dependencies);
            var options = new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary,
                optimizationLevel: OptimizationLevel.Release,
                metadataReferenceResolver: UiPath.Studio.CodedWorkflow.Shared.Services.LoadContext.ExternalMetadataReferenceResolver.Default);
            return CSharpCompilation.Create(assemblyName, syntaxTrees, references).WithOptions(options);
        }
    }
}
