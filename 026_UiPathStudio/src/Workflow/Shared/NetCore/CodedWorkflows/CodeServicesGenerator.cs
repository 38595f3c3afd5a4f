/*
 * Generates C# source text for a public partial CodedWorkflow class that derives from
 * CodedWorkflowBase and sits in a namespace named after the project. It works from a set of
 * namespace imports and a map from a key to a service type. These are either passed in directly or
 * collected from assemblies that carry CodedWorkflowsServiceRegistryAttribute, whose registry
 * instances supply both. GenerateFile writes sorted using directives, then a constructor that
 * assigns a typeof array of every service type to a discard, then one protected get-only property
 * per service that resolves its type from serviceContainer. Nothing is cached, so each
 * GenerateFile call rebuilds the whole tree from Imports and ServiceTypes.
 */
#nullable disable
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UiPath.CodedWorkflows;
using UiPath.Shared;

namespace UiPath.Studio.Workflow.Shared.NetCore.CodedWorkflows
{
    public class CodeServicesGenerator
    {
        /// <summary>
        /// Both inputs are stored as given. Duplicate entries in imports are not removed and come
        /// out as repeated using directives.
        /// </summary>
        public CodeServicesGenerator(IEnumerable<string> imports, IDictionary<string, Type> serviceTypes)
        {
            Imports = imports;
            ServiceTypes = serviceTypes;
        }

        /// <summary>
        /// If collecting from the assemblies fails, both sets are empty. GenerateFile then emits
        /// only the UiPath.CodedWorkflows using, the class and a constructor with an empty Type
        /// array.
        /// </summary>
        public CodeServicesGenerator(IEnumerable<Assembly> assemblies)
        {
            (Imports, ServiceTypes) = GetCodedImportsAndServiceTypes(assemblies);
        }

        public IEnumerable<string> Imports { get; private set; }

        public IDictionary<string, Type> ServiceTypes { get; private set; }

        /// <summary>
        /// Builds `_ = new System.Type[] { typeof(A), typeof(B) };`, so the compiled constructor
        /// references every service type.
        /// </summary>
        private static ExpressionStatementSyntax ForceAssemblyLoads(IEnumerable<string> forceLoadTypes)
        {
            var arrayExpressions = new List<SyntaxNodeOrToken>();
            foreach (var loadType in forceLoadTypes)
            {
                // Each name is the type's FullName used as an identifier, e.g.
                // typeof(Ns.ExcelService). A comma token follows each entry.
                arrayExpressions.Add(SyntaxFactory.TypeOfExpression(SyntaxFactory.IdentifierName(loadType)));
                arrayExpressions.Add(SyntaxFactory.Token(SyntaxKind.CommaToken));
            }
            // Drops the comma after the last typeof so the separated list ends on an expression.
            // With no types the initializer stays empty.
            if (arrayExpressions.Any() && arrayExpressions.Last() == SyntaxFactory.Token(SyntaxKind.CommaToken))
                arrayExpressions.RemoveAt(arrayExpressions.Count - 1);

            // The assignment target is an underscore token with text "_", which makes the
            // statement a discard assignment.
            var forceLoad = SyntaxFactory.ExpressionStatement(
                SyntaxFactory.AssignmentExpression(
                    SyntaxKind.SimpleAssignmentExpression,
                    SyntaxFactory.IdentifierName(
                        SyntaxFactory.Identifier(
                            SyntaxFactory.TriviaList(),
                            SyntaxKind.UnderscoreToken,
                            "_",
                            "_",
                            SyntaxFactory.TriviaList())),
                    SyntaxFactory.ArrayCreationExpression(
                        SyntaxFactory
                            .ArrayType(
                                SyntaxFactory.ParseTypeName("System.Type"))
                            .WithRankSpecifiers(
                                SyntaxFactory
                                    .SingletonList(
                                        SyntaxFactory
                                            .ArrayRankSpecifier(
                                                SyntaxFactory
                                                    .SingletonSeparatedList<ExpressionSyntax>(
                                                        SyntaxFactory.OmittedArraySizeExpression())))),
                        SyntaxFactory.InitializerExpression(
                            SyntaxKind.ArrayInitializerExpression,
                            SyntaxFactory
                                .SeparatedList<ExpressionSyntax>(
                                    arrayExpressions)))));
            return forceLoad;
        }

        public string GenerateFile(string projectName)
        {
            var unit = SyntaxFactory.CompilationUnit();
            // Usings are added to the compilation unit, so they sit outside the generated
            // namespace.
            unit = AddUsings(unit, Imports);

            var classDeclaration = GenerateClass();
            var members = GenerateMembers(ServiceTypes).ToList();

            var forceAssemblyLoad =
                SyntaxFactory.ConstructorDeclaration(SyntaxFactory.Identifier("CodedWorkflow"))
                    .WithModifiers(SyntaxFactory.TokenList(SyntaxFactory.Token(SyntaxKind.PublicKeyword)))
                    .WithBody(
                        SyntaxFactory.Block(
                            ForceAssemblyLoads(ServiceTypes.Select(t => t.Value.FullName))));
            // Inserted at index 0 so the constructor is printed before the sorted properties.
            members.Insert(0, forceAssemblyLoad);

            classDeclaration = classDeclaration.AddMembers(members.ToArray());

            unit = unit.AddMembers(
                SyntaxFactory
                    .NamespaceDeclaration(SyntaxFactory.IdentifierName(projectName))
                    .AddMembers(classDeclaration));
            // Lays out the factory-built tree with four-space indentation before turning it into
            // text.
            return unit.NormalizeWhitespace("    ").ToFullString();
        }

        private static CompilationUnitSyntax AddUsings(CompilationUnitSyntax compilationUnit, IEnumerable<string> imports)
        {
            var strImports = new List<string>();
            strImports.AddRange(imports);
            // UiPath.CodedWorkflows is appended only when absent, so it appears at least once
            // without being doubled by this step.
            if (!imports.Contains("UiPath.CodedWorkflows"))
                strImports.Add("UiPath.CodedWorkflows");

            // Sorting keeps the using order stable regardless of input order. For example,
            // UiPath.CodedWorkflows comes after System.Linq.
            foreach (var namespaceName in strImports.OrderBy(n => n))
            {
                compilationUnit = compilationUnit.AddUsings(
                    SyntaxFactory.UsingDirective(SyntaxFactory.ParseName(namespaceName)));
            }

            return compilationUnit;
        }

        private static MemberDeclarationSyntax[] GenerateMembers(IDictionary<string, Type> types)
        {
            var syntaxNodes = new List<MemberDeclarationSyntax>();
            // Ordering by key makes property order deterministic, whatever the enumeration order
            // of the dictionary.
            foreach (var service in types.OrderBy(m => m.Key))
            {
                // The property name comes from the key's last dot segment: a leading "I" followed
                // by a capital is dropped and the first letter is lowered, e.g. "Ns.IExcelService" becomes
                // "excelService" and "Ns.Logger" becomes "logger". A segment that is empty or just
                // "I" throws on the Substring below.
                var memberName = service.Key.Split('.').Last();
                if (memberName.StartsWith("I") && (memberName.Length == 1 || char.IsUpper(memberName[1])))
                    memberName = memberName.Substring(1);

                memberName = memberName.Substring(0, 1).ToLower() + memberName.Substring(1);

                // The type's ToString text is placed into the generated code as both the property
                // type and the Resolve type argument.
                var member = GenerateServiceLocatorProperty(service.Value.ToString(), memberName);

                syntaxNodes.Add(member);
            }
            return syntaxNodes.ToArray();
        }

        /// <summary>
        /// <code>
        /// public partial class CodedWorkflow : CodedWorkflowBase
        /// </code>
        /// </summary>
        private static ClassDeclarationSyntax GenerateClass()
        {
            return SyntaxFactory
                .ClassDeclaration("CodedWorkflow")
                .AddModifiers(
                    SyntaxFactory.Token(SyntaxKind.PublicKeyword),
                    SyntaxFactory.Token(SyntaxKind.PartialKeyword))
                .AddBaseListTypes(SyntaxFactory.SimpleBaseType(SyntaxFactory.ParseTypeName("CodedWorkflowBase")));
        }

        /// <summary>
        /// <code>
        /// protected TypeName name => serviceContainer.Resolve&lt;TypeName>();
        /// </code>
        /// </summary>
        private static MemberDeclarationSyntax GenerateServiceLocatorProperty(string typeName, string memberName)
        {
            var nodeProperty = SyntaxFactory.ParseExpression("serviceContainer.Resolve<" + typeName + ">();");

            // Only a get accessor with an expression body is emitted, giving `{ get =>
            // serviceContainer.Resolve<T>(); }`. The property is read-only and calls Resolve on
            // every access.
            var declaration = SyntaxFactory
                .PropertyDeclaration(SyntaxFactory.ParseTypeName(typeName), memberName)
                .WithModifiers(SyntaxFactory.TokenList(SyntaxFactory.Token(SyntaxKind.ProtectedKeyword)))
                .WithAccessorList(
                    SyntaxFactory.AccessorList(
                        SyntaxFactory.List(new[]
                        {
                            SyntaxFactory
                                .AccessorDeclaration(SyntaxKind.GetAccessorDeclaration)
                                .WithExpressionBody(SyntaxFactory.ArrowExpressionClause(nodeProperty))
                        })));

            return declaration;
        }

        /// <summary>
        /// Any exception from reading attributes, creating registries or filling the sets is
        /// traced, and empty sets are returned instead.
        /// </summary>
        private static (IEnumerable<string> Imports, IDictionary<string, Type> ServiceTypes) GetCodedImportsAndServiceTypes(IEnumerable<Assembly> assemblies)
        {
            try
            {
                return GetCodedImportsAndServiceTypesUnsafe(assemblies);
            }
            catch (Exception ex)
            {
                ex.Trace("UiPath.CodedWorkflows.dll not loaded.");
                return (new HashSet<string>(), new Dictionary<string, Type>());
            }
        }

        /// <summary>
        /// Kept out of line so that a failure to load the UiPath.CodedWorkflows types when this
        /// method is compiled throws inside the caller's try block rather than while compiling the
        /// caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static (IEnumerable<string> Imports, IDictionary<string, Type> ServiceTypes) GetCodedImportsAndServiceTypesUnsafe(IEnumerable<Assembly> assemblies)
        {
            // Assemblies without the attribute are skipped. Each remaining attribute contributes
            // its ServiceType, which Activator needs to construct without arguments.
            var serviceTypes = assemblies
                                        .Select(a => a.GetCustomAttribute<CodedWorkflowsServiceRegistryAttribute>())
                                        .Where(a => a != null)
                                        .Select(a => a.ServiceType).ToImmutableArray();

            // The HashSet merges namespaces that several registries report.
            var imports = new HashSet<string>();
            var codedAutoImportedTypes = new Dictionary<string, Type>();
            foreach (var serviceType in serviceTypes)
            {
                // If the created object does not implement the registry interface, `as` yields
                // null and the next line throws, so the caller returns empty sets.
                var serviceRegistry = Activator.CreateInstance(serviceType) as ICodedWorkflowsServiceRegistry;
                foreach (var codedAutoImportedNamespace in serviceRegistry.AutoImportedNamespaces)
                    imports.Add(codedAutoImportedNamespace);

                foreach (var codedAutoImportedType in serviceRegistry.AutoImportedTypes)
                    codedAutoImportedTypes.Add(codedAutoImportedType.Key, codedAutoImportedType.Value);
            }

            return (imports, codedAutoImportedTypes);
        }
    }
}
