/*
 * Reads the entry point of a C# source file and turns its parameters into argument descriptions
 * with runtime types. The file is parsed and its entry point located. The provider then adds
 * semantic information, using this one file and the given assemblies. Finally each argument's type
 * is resolved: first by assembly-qualified name, then by name against the entry point's usings.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis.CSharp;
using UiPath.Studio.ActivitiesInformation;
using UiPath.Studio.CodedWorkflow.Shared.Extensions;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using TypeResolver = UiPath.Studio.CodedWorkflow.Shared.Utils.TypeResolver;

namespace UiPath.WorkflowProcessor.Common.Utils
{
    /// <summary>
    /// Reads the arguments of a coded workflow's entry point, with their types resolved through the
    /// semantic model of the project (so types of the project and of its dependencies are found).
    /// </summary>
    public static class CodeArgumentParseUtil
    {
        public static async Task<IEnumerable<WorkflowArgumentInfoEx>> GetArgumentsFromCodeDocumentWithSemanticInfo(
            string codeDocumentPath, ISemanticTypeProvider semanticTypeProvider, IEnumerable<string> assemblyPaths = null)
        {
            // The whole file is read synchronously; a missing file throws before any parsing.
            var root = CSharpSyntaxTree.ParseText(System.IO.File.ReadAllText(codeDocumentPath)).GetRoot();
            var entryPoint = root.ParseEntryPoint(codeDocumentPath);
            if (entryPoint == null)
            {
                // A file with no entry point gives an empty sequence, not null.
                return Enumerable.Empty<WorkflowArgumentInfoEx>();
            }

            // The semantic context holds only this file plus the given assemblies; null assembly
            // paths become an empty list.
            var context = new SemanticModelContext(new[] { new CodeSourceFile(codeDocumentPath, root) }, assemblyPaths ?? Array.Empty<string>());
            // Awaited before the results are built, so whatever the provider adds to the entry
            // point is there when types are resolved.
            await semanticTypeProvider.AddSemanticInfo(new[] { entryPoint }, context);

            // In arguments first, then out, then in/out; in and in/out arguments are required.
            return entryPoint.InArgs.Select(a => new WorkflowArgumentInfoEx
                {
                    Name = a.TypeInfo.IdentifierName,
                    Type = Resolve(a.TypeInfo, entryPoint.Usings),
                    Direction = ArgumentDirection.In,
                    Required = true,
                    HasDefault = a.DefaultValueExpression != null,
                    DefaultValue = a.DefaultValueExpression
                })
                .Concat(entryPoint.OutArgs.Where(t => t.TypeName != "void").Select(t => new WorkflowArgumentInfoEx
                {
                    Name = t.IdentifierName,
                    Type = Resolve(t, entryPoint.Usings),
                    Direction = ArgumentDirection.Out
                }))
                .Concat(entryPoint.InOutArgs.Select(t => new WorkflowArgumentInfoEx
                {
                    Name = t.IdentifierName,
                    Type = Resolve(t, entryPoint.Usings),
                    Direction = ArgumentDirection.InOut,
                    Required = true
                }))
                .ToList();
        }

        /// <summary>
        /// The type is looked up in two steps: an exact assembly-qualified load first, then
        /// name-based resolution against the usings.
        /// </summary>
        private static Type Resolve(ITypeInfo typeInfo, IEnumerable<string> usings)
        {
            // Both parts are needed to form a name such as "System.String,
            // System.Private.CoreLib"; if either is empty, the qualified lookup is skipped.
            if (!string.IsNullOrEmpty(typeInfo.FullyQualifiedName) && !string.IsNullOrEmpty(typeInfo.AssemblyName))
            {
                // With throwOnError false, an unknown type gives null instead of an exception, so
                // the fallback below is reached.
                var type = Type.GetType($"{typeInfo.FullyQualifiedName}, {typeInfo.AssemblyName}", false);
                if (type != null)
                {
                    return type;
                }
            }

            // Uses the short TypeName when no fully qualified name is known; null usings become an
            // empty list.
            return TypeResolver.ResolveType(typeInfo.FullyQualifiedName ?? typeInfo.TypeName, usings ?? Enumerable.Empty<string>());
        }
    }
}
