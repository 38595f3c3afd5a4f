/*
 * Extracts entry-point metadata from Roslyn syntax trees of coded workflows and from XAML workflow
 * files. ParseEntryPoint groups the classes whose methods carry a Workflow or TestCase attribute
 * and picks the first such method. It then builds a CodedWorkflowWithEntryPoint from that method's
 * body position, namespace, usings and argument split. GetArgs produces that split by sorting
 * parameters and return values into in, out and in/out lists, matching tuple elements against
 * parameters with TypeInfoComparer. ParseXamlEntrypoint fills the same three lists from XAML
 * arguments through GetXamlArgs. The remaining helpers find entry methods, namespaces and
 * zero-based source positions of types.
 */
#nullable disable
using System;
using System.Activities;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Rename;
using UiPath.CodedWorkflows;
using UiPath.Project.Extensions;
using UiPath.Studio.ActivitiesInformation;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.LocalizationResources;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.CodedWorkflow.Shared.Utils;
using UiPath.Studio.Contracts.Utils;
using UiPath.Studio.Workflow.Shared.Utilities;
using TypeInfo = UiPath.Studio.CodedWorkflow.Shared.Models.TypeInfo;

namespace UiPath.Studio.CodedWorkflow.Shared.Extensions
{
    public static class SyntaxNodeExtensions
    {
        /// <summary>
        /// Returns null when no method carries an entry-point attribute. With several classes or
        /// several attributed methods, it throws only when throwIfInvalid is true; otherwise it
        /// goes on with the first class's first method. Attributes are matched by their written
        /// text, so a namespace-qualified attribute name is not found.
        /// </summary>
        public static ICodedWorkflowWithEntryPoint ParseEntryPoint(this SyntaxNode root, string filePath, bool throwIfInvalid = false)
        {
            // Find classes that have one of the entry point attributes
            var classes = root.DescendantNodes().OfType<ClassDeclarationSyntax>();

            // Maps each class to its attributed methods in source order; a class is added only
            // when it has at least one.
            var entryP = new Dictionary<ClassDeclarationSyntax, List<(MethodDeclarationSyntax method, string attributeFullName)>>();

            foreach (var cls in classes)
            {
                // Find and combine methods from both attribute types
                var methodsWithEntryPointAttributes = cls.GetMethodsWithAttribute("WorkflowAttribute", "Workflow", "TestCaseAttribute", "TestCase");

                // Add to suite registry if any methods found
                if (methodsWithEntryPointAttributes.Any())
                {
                    entryP.Add(cls, methodsWithEntryPointAttributes.ToList());
                }
            }

            if (entryP.Count == 0)
            {
                return null;
            }

            else if (entryP.Count != 1 || entryP.First().Value.Count != 1)
            {
                // CODEDWORKFLOW ONLY SUPPORTS ONE ENTRY POINT METHOD IN ONE ClassDeclarationSyntax
                if (throwIfInvalid)
                {
                    throw new ArgumentException(string.Format(Resources.CodedWorkflow_MultipleEntryPoints_NotSupported, filePath));
                }
            }

            var classDeclaration = entryP.First().Key;
            (var entryPointMethodDeclaration, var attrName) = entryP.First().Value.First();

            var methInfo = root.SyntaxTree.GetLineSpan(entryPointMethodDeclaration.Body?.Span ?? default);
            var methodLineOfCode = methInfo.StartLinePosition.Line + 1; // zero based line count

            // The raw leading trivia is kept as is, including whitespace, line breaks and any
            // comments above the attribute list.
            var methodComment = entryPointMethodDeclaration.GetLeadingTrivia().ToString();
            var className = classDeclaration.Identifier.Text;
            // GetNamespace joins with string.Join, so a class outside any namespace yields an
            // empty string here.
            var nameSpace = GetNamespace(classDeclaration) ?? string.Empty;
            var methodName = entryPointMethodDeclaration.Identifier.Text;
            var (methodParams, methodOutTypes, methodInOutTypes) = GetArgs(entryPointMethodDeclaration, filePath);
            var entryPointArgNames = GetEntryPointArgNames(entryPointMethodDeclaration);

            // Extract usings from raw source
            var usings = ExtractUsingStatements(root).Append(nameSpace);
            // Only the bool result of TryUnwrapTaskArgument on the return type text is kept; the
            // unwrapped inner type is discarded.
            var returnType = GeneratorExtensions.TryUnwrapTaskArgument(entryPointMethodDeclaration.ReturnType.ToString(), out var _);
            // Compares the attribute text exactly as written, with or without the Attribute
            // suffix.
            var isTestCaseEntrypoint = attrName == "TestCaseAttribute" || attrName == "TestCase";
            return new CodedWorkflowWithEntryPoint(filePath, nameSpace, className, methodName, methodParams, methodOutTypes, methodInOutTypes, entryPointArgNames, methodComment)
            {
                Usings = usings,
                LineOfEntryPoint = methodLineOfCode,
                HasTaskReturnType = returnType,
                IsTestCaseEntrypoint = isTestCaseEntrypoint
            };
        }

        public static IWorkflowEntrypoint ParseXamlEntrypoint(string filePath)
        {
            // A wrong file extension raises the same ArgumentNullException as a null path.
            if (filePath == null || !filePath.HasWorkflowExtension())
            {
                throw new ArgumentNullException();
            }

            // GetWorkflowArguments swallows read errors, so an unreadable file yields a workflow
            // with three empty argument lists.
            var (args, argsOut, argsInOut) = GetXamlArgs(GetWorkflowArguments(filePath));

            return new WorkflowWithEntryPoint(filePath, args, argsOut, argsInOut);
        }

        /// <summary>
        /// Returns the first static method, in document order, with a matching attribute. Unlike
        /// ParseEntryPoint, it does no per-class grouping and no count check.
        /// </summary>
        private static MethodDeclarationSyntax GetEntrypointMethodInternal(this SyntaxNode root,
            Func<AttributeSyntax, bool> func)
        {
            return root.DescendantNodes()
                .OfType<MethodDeclarationSyntax>()
                .FirstOrDefault(m =>
                    m.Modifiers.Any(SyntaxKind.StaticKeyword) &&
                    m.AttributeLists
                        .SelectMany(al => al.Attributes)
                        .Any(attr => func(attr)));
        }

        public static MethodDeclarationSyntax GetTestCaseEntrypointMethod(this SyntaxNode root)
        {
            return root.GetEntrypointMethodInternal(attr => IsAttributeEqual(attr.Name.ToString(), "TestCase"));
        }

        public static MethodDeclarationSyntax GetEntrypointMethod(this SyntaxNode root)
        {
            return root.GetEntrypointMethodInternal(attr => IsAttributeEqual(attr.Name.ToString(), "TestCase") || IsAttributeEqual(attr.Name.ToString(), "Workflow"));
        }

        public static MethodDeclarationSyntax[] GetMethodDeclarations(this SyntaxNode rootNode)
        {
            return rootNode.DescendantNodes().OfType<MethodDeclarationSyntax>().ToArray();
        }

        /// <summary>
        /// Exact text comparison: "Workflow" matches "Workflow" and "WorkflowAttribute", but not a
        /// qualified name that ends in one of them.
        /// </summary>
        private static bool IsAttributeEqual(string fullyQualifiedAttributeName, string oldAttrbutteName)
        {
            return fullyQualifiedAttributeName == oldAttrbutteName || fullyQualifiedAttributeName == oldAttrbutteName + "Attribute";
        }

        /// <summary>
        /// Example: "using System.Linq;" becomes "System.Linq". "using static System.Math;" becomes
        /// "static System.Math", and an alias stays "X = Y", because only a leading "using " is
        /// removed.
        /// </summary>
        private static string ClearNamespace(string ns)
        {
            if (ns.StartsWith("using "))
            {
                ns = ns.Substring("using ".Length);
            }

            return ns.TrimStart(' ').TrimEnd(';').TrimEnd(' ');
        }

        public static IEnumerable<string> ExtractUsingStatements(SyntaxNode root)
        {
            // DescendantNodesAndSelf also picks up using directives declared inside namespace
            // blocks, in document order.
            return root.DescendantNodesAndSelf()
                .OfType<UsingDirectiveSyntax>().Select(x => ClearNamespace(x.ToString()));
        }

        public static IEnumerable<(string Name, string Type)> GetEntryPointArgNames(MethodDeclarationSyntax methodDecl)
        {
            // Yields one (name, type text) pair per parameter in declaration order, with spaces
            // removed from the type text.
            return methodDecl.GetMethodParams().Select(kvp => (kvp.TypeInfo.IdentifierName, kvp.TypeInfo.TypeName));
        }

        /// <summary>
        /// By default, in holds every parameter and out holds one TypeInfo named "Output" carrying
        /// the return type text, even for void or Task. The tuple branches move each element that
        /// the comparer equates with a parameter into in/out. That element then leaves both the out
        /// and in lists. Example: if string name matches tuple element name, (string name, int
        /// count) Run(string name, int x) gives in [x], out [count] and in/out [name].
        /// </summary>
        public static (IEnumerable<IArgumentInfo> InArgs, IEnumerable<ITypeInfo> OutTypes, IEnumerable<ITypeInfo> InOutTypes) GetArgs(MethodDeclarationSyntax methodDecl, string filePath)
        {
            var inArgs = methodDecl.GetMethodParams();
            var outTypes = new List<ITypeInfo> { methodDecl.GetReturnTypeInfo() };
            var comparer = new TypeInfoComparer();
            var inOutTypes = new List<ITypeInfo>();

            if (methodDecl.HasTupleReturnType())
            {
                var tupleTypesInfo = GetTupleMembersTypeInfo((TupleTypeSyntax)methodDecl.ReturnType, filePath);
                inOutTypes = inArgs.Select(s => s.TypeInfo).Intersect(tupleTypesInfo, comparer).ToList();
                outTypes = tupleTypesInfo.Except(inOutTypes, comparer).ToList();

                var inArgsTypes = inArgs.Select(s => s.TypeInfo).Except(inOutTypes, comparer);
                inArgs = inArgs.Where(s => inArgsTypes.Contains(s.TypeInfo)).ToList();
            }
            else if (GeneratorExtensions.TryUnwrapTaskArgument(methodDecl.ReturnType.ToString(), out var innerType))
            {
                var taskTupleType = GetNamedTupleTypeFromTaskOfNamedTuple(methodDecl.ReturnType);
                if (taskTupleType != null)
                {
                    var tupleTypesInfo = GetTupleMembersTypeInfo(taskTupleType, filePath);
                    inOutTypes = inArgs.Select(s => s.TypeInfo).Intersect(tupleTypesInfo, comparer).ToList();
                    outTypes = tupleTypesInfo.Except(inOutTypes, comparer).ToList();

                    var inArgsTypes = inArgs.Select(s => s.TypeInfo).Except(inOutTypes, comparer);
                    inArgs = inArgs.Where(s => inArgsTypes.Contains(s.TypeInfo)).ToList();
                }
            }
            else if (inArgs.Any(a => a.TypeInfo.IdentifierName == "Output") && outTypes.Count == 1 && !outTypes.First().IsVoid())
            {
                inOutTypes = inArgs.Where(a => a.TypeInfo.IdentifierName == "Output").Select(a => a.TypeInfo).ToList();
                outTypes = outTypes.Except(inOutTypes, comparer).ToList();

                var inArgsTypes = inArgs.Select(s => s.TypeInfo).Except(inOutTypes, comparer);
                inArgs = inArgs.Where(s => inArgsTypes.Contains(s.TypeInfo)).ToList();
            }

            return (inArgs, outTypes, inOutTypes);
        }

        /// <summary>
        /// Each argument is placed by its direction; arguments with any other direction are
        /// dropped. Only In arguments keep their default value, and type names are rendered as C#
        /// friendly names.
        /// </summary>
        public static (IEnumerable<IArgumentInfo> InArgs, IEnumerable<ITypeInfo> OutTypes, IEnumerable<ITypeInfo> InOutTypes) GetXamlArgs(IEnumerable<WorkflowArgumentInfoEx> args)
        {
            var outTypes = new List<ITypeInfo>();
            var inoutTypes = new List<ITypeInfo>();
            var arguments = new List<IArgumentInfo>();

            foreach (var arg in args)
            {
                if (arg.Direction == ArgumentDirection.In)
                {
                    arguments.Add(new ArgumentInfo(new TypeInfo(arg.Name, arg.Type.GetFriendlyTypeName(Project.ExpressionLanguage.CSharp)), arg.DefaultValue));
                }

                if (arg.Direction == ArgumentDirection.Out)
                {
                    outTypes.Add(new TypeInfo(arg.Name, arg.Type.GetFriendlyTypeName(Project.ExpressionLanguage.CSharp)));
                }

                if (arg.Direction == ArgumentDirection.InOut)
                {
                    inoutTypes.Add(new TypeInfo(arg.Name, arg.Type.GetFriendlyTypeName(Project.ExpressionLanguage.CSharp)));
                }
            }

            return (arguments, outTypes, inoutTypes);
        }

        /// <summary>
        /// Accepts Task&lt;(…)&gt; written bare or with a qualifier such as
        /// System.Threading.Tasks.Task&lt;(…)&gt;. An alias-qualified name, another generic, or a
        /// non-tuple argument returns null.
        /// </summary>
        private static TupleTypeSyntax GetNamedTupleTypeFromTaskOfNamedTuple(TypeSyntax type)
        {
            if (type is GenericNameSyntax genericType && genericType.Identifier.Text == "Task" && genericType.TypeArgumentList is not null && genericType.TypeArgumentList.Arguments.Count == 1 && genericType.TypeArgumentList.Arguments[0] is TupleTypeSyntax tupleType)
            {
                return tupleType;
            }
            else if (type is QualifiedNameSyntax qualifiedType && qualifiedType.Right is GenericNameSyntax genericTypeQ && genericTypeQ.Identifier.Text == "Task" && genericTypeQ.TypeArgumentList is not null && genericTypeQ.TypeArgumentList.Arguments.Count == 1 &&
                genericTypeQ.TypeArgumentList.Arguments[0] is TupleTypeSyntax tupleTypeQ)
            {
                return tupleTypeQ;
            }

            return null;
        }

        /// <summary>
        /// Ancestors run innermost first, so Reverse gives outer-to-inner order: namespace A {
        /// namespace B { class C } } yields "A.B". File-scoped namespaces count too, and no
        /// namespace yields "".
        /// </summary>
        public static string GetNamespace(this SyntaxNode syntaxNode)
        {
            return string.Join(".", syntaxNode.Ancestors()
                .OfType<BaseNamespaceDeclarationSyntax>().Reverse()
                .Select(a => a.Name));
        }

        /// <summary>
        /// Keeps only the first matching attribute of each method, compared by exact name text.
        /// DescendantNodes also returns methods of nested classes.
        /// </summary>
        public static IEnumerable<(MethodDeclarationSyntax method, string attributeFullName)> GetMethodsWithAttribute(this ClassDeclarationSyntax classDeclaration, params string[] methodAttributeNames)
        {
            var methodsWithAttribute = new List<(MethodDeclarationSyntax method, string attributeFullName)>();

            // Find all methods in the class
            var allMethods = classDeclaration.DescendantNodes().OfType<MethodDeclarationSyntax>();

            foreach (var method in allMethods)
            {
                // Check if the method has any attribute with the specified method attribute name
                var methodAttribute = method.AttributeLists
                    .SelectMany(a => a.Attributes)
                    .FirstOrDefault(a => methodAttributeNames.Contains(a.Name.ToString()));

                if (methodAttribute != null)
                {
                    methodsWithAttribute.Add((method, methodAttribute.Name.ToString()));
                }
            }

            return methodsWithAttribute;
        }

        /// <summary>
        /// The projection is lazy, so the exception for an unnamed element is raised when the
        /// result is enumerated, not when the method is called. Spaces are stripped from the type
        /// text: "Dictionary&lt;string, int&gt;" becomes "Dictionary&lt;string,int&gt;".
        /// </summary>
        public static IEnumerable<ITypeInfo> GetTupleMembersTypeInfo(this TupleTypeSyntax tupleTypeSyntax, string filePath)
        {
            return tupleTypeSyntax.Elements.Select((e, Index) =>
            {
                if (string.IsNullOrEmpty(e.Identifier.ValueText))
                {
                    throw new Exception(string.Format(Resources.CodedWorkflow_EntryPoints_ShouldNotReturn_UnnamedTuples, filePath));
                }

                return new TypeInfo(e.Identifier.ValueText, e.Type.ToString().Replace(" ", ""), GetSimpleReferenceLocation(e.Type));
            });
        }

        /// <summary>
        /// Line and character are zero-based. -1 comes up only when typeSyntax is null, which maps
        /// to ReferenceLocation.Default.
        /// </summary>
        private static ReferenceLocation GetSimpleReferenceLocation(TypeSyntax typeSyntax)
        {
            var line = typeSyntax?.GetLocation()?.GetLineSpan().StartLinePosition.Line ?? -1;
            var characterIndex = typeSyntax?.GetLocation()?.GetLineSpan().StartLinePosition.Character ?? -1;
            if (line == -1 || characterIndex == -1)
            {
                return ReferenceLocation.Default;
            }

            return new ReferenceLocation(line, characterIndex, IsQualifiedNameSyntax(typeSyntax));
        }

        /// <summary>
        /// Returns true if the syntax node is a QualifiedNameSyntax. (e.g. "Enums.MyEnum" or "List&lt;Enums.MyEnum&gt;")
        /// </summary>
        private static bool IsQualifiedNameSyntax(TypeSyntax typeSyntax)
        {
            // Only array wrappers are peeled, so "Enums.MyEnum[][]" gives true; a generic name is
            // tested as a whole and is not a QualifiedNameSyntax.
            while (typeSyntax is ArrayTypeSyntax arrayType)
            {
                typeSyntax = arrayType.ElementType;
            }

            return typeSyntax is QualifiedNameSyntax;
        }

        public static IEnumerable<IArgumentInfo> GetMethodParams(this MethodDeclarationSyntax methodDeclaration)
        {
            var parameters = new List<IArgumentInfo>();

            foreach (var parameter in methodDeclaration.ParameterList.Parameters)
            {
                var paramTypeLocation = GetSimpleReferenceLocation(parameter?.Type);
                // The default value is the source text of the default expression ("= 5" gives
                // "5"), or null when the parameter has none.
                var info = new ArgumentInfo(new TypeInfo(parameter?.Identifier.Text, parameter?.Type?.ToString().Replace(" ", "") ?? string.Empty, paramTypeLocation), parameter?.Default?.Value?.ToString());
                parameters.Add(info);
            }

            return parameters;
        }

        public static TypeInfo GetReturnTypeInfo(this MethodDeclarationSyntax methodDeclaration)
        {
            // Always named "Output", the same name GetArgs looks for among parameters to detect
            // in/out values.
            return new TypeInfo("Output", methodDeclaration.ReturnType.ToString().Replace(" ", ""), GetSimpleReferenceLocation(methodDeclaration.ReturnType));
        }

        public static bool HasTupleReturnType(this MethodDeclarationSyntax methodDeclaration)
        {
            return methodDeclaration.ReturnType is TupleTypeSyntax;
        }

        private static IEnumerable<WorkflowArgumentInfoEx> GetWorkflowArguments(string file)
        {
            try
            {
                // Any exception from the extractor is turned into an empty sequence, so callers
                // cannot tell a failed read from a workflow that has no arguments.
                return WorkflowContentExtractor.GetWorkflowArgumentsFast(file);
            }
            catch (Exception)
            {
                return Enumerable.Empty<WorkflowArgumentInfoEx>();
            }
        }

        /// <summary>
        /// Returns the namespace of the first class in the document
        /// </summary>
        public static string GetClassNamespace(this SyntaxNode root)
        {
            // Only the first class in document order counts, which for nested classes is the outer
            // one; no class yields "".
            var classDeclaration = root.DescendantNodes().OfType<ClassDeclarationSyntax>().FirstOrDefault();
            return classDeclaration?.GetNamespace()?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// Tries to parse the workflow stream to extract the namespace of the class.
        /// </summary>
        public static string TryGetCodedClassNamespace(Stream workflowStream)
        {
            var classNamespace = string.Empty;
            try
            {
                // Only a FileStream is handled: the file is read again from its path and the
                // stream itself is not read. Other stream types and any parse or read failure give
                // an empty string.
                if (workflowStream is FileStream fileStream)
                {
                    var codeSourceFile = new CodeSourceFile(fileStream.Name, CSharpSyntaxTree.ParseText(System.IO.File.ReadAllText(fileStream.Name)).GetRoot());
                    classNamespace = codeSourceFile.RootSyntaxNode.GetClassNamespace();
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }

            return classNamespace;
        }

    }
}
