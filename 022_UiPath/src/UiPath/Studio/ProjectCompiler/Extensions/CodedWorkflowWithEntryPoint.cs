/*
 * Finds the one method in a parsed C# syntax tree that carries a Workflow or TestCase attribute
 * and describes it as a CodedWorkflowWithEntryPoint. ParseEntryPoint scans every class for
 * attributed methods. It returns null when there are none and throws when more than one method
 * qualifies. For the chosen method it records where the body starts, the enclosing namespace, the
 * file's using directives and the parameter names in order. GetArgs splits the arguments into in,
 * out and in/out groups. TypeInfoComparer matches arguments by identifier and type text, so a
 * parameter and a tuple return element with the same name and type become one in/out argument.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.ProjectCompiler.Models;
using UiPath.Studio.ProjectCompiler.Models.Interfaces;
using UiPath.WorkflowProcessor.Common.LocalizationResources;

namespace UiPath.Studio.ProjectCompiler.Extensions
{
    public class TypeInfo : ITypeInfo
    {
        public string IdentifierName { get; private set; }

        public string TypeName { get; private set; }

        public TypeInfo(string identifierName, string typeName)
        {
            IdentifierName = identifierName;
            TypeName = typeName;
        }
    }

    public class ArgumentInfo: IArgumentInfo
    {
        public ITypeInfo TypeInfo { get; private set; }

        public string DefaultValueExpression { get; private set; }
        public ArgumentInfo(ITypeInfo typeInfo, string defaultValueExpression = null)
        {
            TypeInfo = typeInfo;
            DefaultValueExpression = defaultValueExpression;
        }
    }

    /// <summary>
    /// Two entries are equal only when both identifier and type text match exactly. The hash joins
    /// the same two strings, so equal pairs always hash alike.
    /// </summary>
    internal class TypeInfoComparer : IEqualityComparer<ITypeInfo>
    {
        public bool Equals(ITypeInfo x, ITypeInfo y)
        {
            if (x == null && y == null) return true;
            if (x == null || y == null) return false;

            return x.IdentifierName == y.IdentifierName &&
                   x.TypeName == y.TypeName;
        }

        public int GetHashCode(ITypeInfo obj) => (obj.IdentifierName + "__" + obj.TypeName).GetHashCode();
    }
    public static class SyntaxNodeExtensions
    {
        /// <summary>
        /// Attribute names are compared with the attribute's source text, so both the full and the
        /// short form are listed; a namespace-qualified attribute name does not match any of them.
        /// </summary>
        private const string EntryPointMethodAttribute = "WorkflowAttribute";
        private const string EntryPointMethodAttributeShortName = "Workflow";
        private const string TestCaseMethodAttribute = "TestCaseAttribute";
        private const string TestCaseMethodAttributeShortName = "TestCase";

        public static CodedWorkflowWithEntryPoint ParseEntryPoint(this SyntaxNode root, string filePath)
        {
            var classDeclarations = root.DescendantNodes().OfType<ClassDeclarationSyntax>();
            var classesWithEntryPoint = new Dictionary<ClassDeclarationSyntax, List<MethodDeclarationSyntax>>();
            foreach (var @class in classDeclarations)
            {
                var entryPointMethods = @class.GetMethodsWithAttribute(EntryPointMethodAttribute,
                                                                       EntryPointMethodAttributeShortName,
                                                                       TestCaseMethodAttribute,
                                                                       TestCaseMethodAttributeShortName);
                if (entryPointMethods.Any())
                {
                    classesWithEntryPoint.Add(@class, entryPointMethods.ToList());
                }
            }

            if (classesWithEntryPoint.Count == 0)
            {
                return null;
            }

            // One class with two attributed methods throws, and so do two classes with one each.
            if (classesWithEntryPoint.Count != 1 || classesWithEntryPoint.First().Value.Count != 1)
            {
                throw new System.ArgumentException(string.Format(strings.CodedWorkflow_MultipleEntryPoints_NotSupported, filePath));
            }

            var classSyntax = classesWithEntryPoint.First().Key;
            var EntryPointMethodSyntax = classesWithEntryPoint.First().Value.First();
            int lineOfEntryPoint = root.SyntaxTree.GetLineSpan(EntryPointMethodSyntax.Body?.Span ?? default).StartLinePosition.Line + 1;
            var className = classSyntax.Identifier.Text;
            // Code outside any namespace gets an empty string.
            var classNamespace = classSyntax.GetNamespace() ?? string.Empty;
            var methodName = EntryPointMethodSyntax.Identifier.Text;
            var (inArgs, outArgs, inOutArgs) = GetArgs(EntryPointMethodSyntax, filePath);
            var entryPointArgNames = GetEntryPointArgNames(EntryPointMethodSyntax);
            var usings = ExtractUsingStatements(root);

            return new CodedWorkflowWithEntryPoint(filePath, classNamespace, className, methodName, inArgs, outArgs, inOutArgs, entryPointArgNames)
            {
                Usings = usings,
                LineOfEntryPoint = lineOfEntryPoint
            };
        }

        /// <summary>
        /// Strips the "using " prefix and the trailing semicolon from a directive's text. For
        /// example, "using System.Linq;" becomes "System.Linq" and "using static A.B;" becomes
        /// "static A.B".
        /// </summary>
        private static string ClearNamespace(string ns) {
            if (ns.StartsWith("using ")) {
                ns = ns.Substring("using ".Length);
            }
            return ns.TrimStart(' ').TrimEnd(';');
        }

        public static IEnumerable<string> ExtractUsingStatements(SyntaxNode root)
        {
            // DescendantNodesAndSelf also picks up directives nested inside namespace
            // declarations, not only those at the top of the file.
            return from x  in root.DescendantNodesAndSelf().OfType<UsingDirectiveSyntax>()
                   select ClearNamespace(x.ToString());
        }

        public static IEnumerable<string> GetEntryPointArgNames(MethodDeclarationSyntax methodDecl) 
            => GetMethodParams(methodDecl).Select(s => s.TypeInfo.IdentifierName).ToList();

        /// <summary>
        /// Without a tuple return, every parameter is an in-argument and the whole return type,
        /// even "void", is a single "Output" out-argument. With a tuple, take parameters (int a,
        /// string b) and return type (int a, bool c): in/out is a:int, out is c:bool, and in is
        /// b:string.
        /// </summary>
        public static (IEnumerable<IArgumentInfo> inArgs, IEnumerable<ITypeInfo> outArgs, IEnumerable<ITypeInfo> inOutArgs) GetArgs(MethodDeclarationSyntax methodDecl, string filePath)
        {
            var args = methodDecl.GetMethodParams();
            var outArgs = new List<ITypeInfo>() { methodDecl.GetReturnTypeInfo() };
            var inOutArgs = new List<ITypeInfo>();
            if (methodDecl.HasTupleReturnType())
            {
                var tupleReturnTypeInfo = ((TupleTypeSyntax)methodDecl.ReturnType).GetTupleMembersTypeInfo(filePath);
                inOutArgs = args.Select(s => s.TypeInfo)
                                 .Intersect(tupleReturnTypeInfo, new TypeInfoComparer())
                                 .ToList();
                outArgs = tupleReturnTypeInfo.Except(inOutArgs, new TypeInfoComparer()).ToList();
                var inArgsTypes = args.Select(s => s.TypeInfo)
                                       .Except(inOutArgs, new TypeInfoComparer());
                // Filtering the original parameter list, rather than the TypeInfo sequence, keeps
                // each in-argument's default value expression.
                args = args.Where(s => inArgsTypes.Contains(s.TypeInfo))
                           .ToList();
            }

            return (args, outArgs, inOutArgs);
        }

        /// <summary>
        /// Ancestors(true) starts at the node and walks outward, so Reverse puts the outermost
        /// namespace first: namespace A { namespace B { } } gives "A.B".
        /// BaseNamespaceDeclarationSyntax covers both block and file-scoped namespaces.
        /// </summary>
        public static string GetNamespace(this SyntaxNode syntaxNode)
            => string.Join(".",
                           syntaxNode.Ancestors(true)
                                      .OfType<BaseNamespaceDeclarationSyntax>()
                                      .Reverse()
                                      .Select(a => a.Name));

        public static IEnumerable<MethodDeclarationSyntax> GetMethodsWithAttribute(this ClassDeclarationSyntax classDeclaration, params string[] methodAttributeNames)
        {
            var methodsWithEntryPointAttr = new List<MethodDeclarationSyntax>();
            // DescendantNodes also reaches methods declared in nested classes, so those count
            // toward the outer class as well.
            foreach (var method in classDeclaration.DescendantNodes().OfType<MethodDeclarationSyntax>())
            {
                if (method.AttributeLists.SelectMany(a => a.Attributes)
                                         .Any(a => methodAttributeNames.Contains(a.Name.ToString())))
                {
                    methodsWithEntryPointAttr.Add(method);
                }
            }

            return methodsWithEntryPointAttr;
        }

        /// <summary>
        /// The Select is lazy, so an unnamed element such as (int, string) throws only when the
        /// sequence is enumerated, for example inside GetArgs' Intersect.
        /// </summary>
        public static IEnumerable<ITypeInfo> GetTupleMembersTypeInfo(this TupleTypeSyntax tupleTypeSyntax, string filePath)
        {
            return tupleTypeSyntax.Elements.Select((e, Index) => {
                if (string.IsNullOrEmpty(e.Identifier.ValueText))
                {
                    throw new System.Exception(string.Format(strings.CodedWorkflow_EntryPoints_ShouldNotReturn_UnnamedTuples, filePath));
                }
                return new TypeInfo(e.Identifier.ValueText, e.Type.ToString());
            });
        }

        /// <summary>
        /// Type and default value are kept as source text. A missing type becomes an empty string
        /// and a parameter without a default gets null.
        /// </summary>
        public static IEnumerable<IArgumentInfo> GetMethodParams(this MethodDeclarationSyntax methodDeclaration)
        {
            var parms = new List<IArgumentInfo>();
            foreach (var parameter in methodDeclaration.ParameterList.Parameters)
            {
                var id = parameter.Identifier.Text;
                var type = parameter?.Type?.ToString() ?? string.Empty;
                var typeInfo = new TypeInfo(id, type);
                parms.Add(new ArgumentInfo(typeInfo, parameter?.Default?.Value.ToString()));
            }

            return parms;
        }

        /// <summary>
        /// The whole return type is wrapped under the fixed identifier "Output".
        /// </summary>
        public static TypeInfo GetReturnTypeInfo(this MethodDeclarationSyntax methodDeclaration)
            => new TypeInfo("Output", methodDeclaration.ReturnType.ToString());

        public static bool HasTupleReturnType(this MethodDeclarationSyntax methodDeclaration) => methodDeclaration.ReturnType is TupleTypeSyntax;
    }
}
