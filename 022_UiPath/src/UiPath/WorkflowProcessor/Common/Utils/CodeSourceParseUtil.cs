/*
 * Uses Roslyn to turn C# source files into CodeSourceFile records and recognizes source files by
 * their extension. It also builds workflow argument descriptions from a code document's entry
 * point, turning its in, out and in/out parameters into WorkflowArgumentInfo entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Abstractions;

using Microsoft.CodeAnalysis.CSharp;
using UiPath.WorkflowProcessor.Common.Preprocessing;
using UiPath.Studio.Plugin.Workflow.Contracts.WorkflowHandling;
using UiPath.Studio.ProjectCompiler.Extensions;
using Microsoft.CodeAnalysis;

namespace UiPath.WorkflowProcessor.Common.Utils
{
    public static class CodeSourceParseUtil
    {
        /// <summary>
        /// Returns one entry per input path, in input order and with duplicates kept. A read or
        /// parse failure gives that path a null root instead of throwing, so later code must handle
        /// a null RootSyntaxNode.
        /// </summary>
        public static List<CodeSourceFile> GetSourceFileDefinitions(IFileSystem fileSystem, IEnumerable<string> cSharpSourceFiles)
        {
            var sourceFiles = new List<CodeSourceFile>();

            foreach (var csharpSourceFile in cSharpSourceFiles)
            {
                try
                {
                    var parsedTree = CSharpSyntaxTree.ParseText(fileSystem.File.ReadAllText(csharpSourceFile));
                    if (parsedTree.TryGetRoot(out SyntaxNode rootSyntaxNode)) sourceFiles.Add(new CodeSourceFile(csharpSourceFile, rootSyntaxNode));
                    else sourceFiles.Add(new CodeSourceFile(csharpSourceFile, null));
                }
                catch (Exception)
                {
                    sourceFiles.Add(new CodeSourceFile(csharpSourceFile, null));
                }
            }

            return sourceFiles;
        }

        /// <summary>
        /// Uses a case-sensitive ordinal comparison: "a.cs" matches but "a.CS" does not, and a null
        /// path gives a null extension and false.
        /// </summary>
        public static bool IsCodeSourceFile(string path)
        {
            string extension = System.IO.Path.GetExtension(path);

            return extension == ".cs";
        }

        /// <summary>
        /// Unlike GetSourceFileDefinitions, this reads from the real file system and lets read and
        /// parse exceptions propagate. The result is lazy: type resolution runs each time the
        /// sequence is enumerated. Arguments come in order: in, then out, then in/out.
        /// </summary>
        public static IEnumerable<WorkflowArgumentInfo> GetArgumentsFromCodeDocument(string codeDocumentPath)
        {
            var codeSourceFile = new CodeSourceFile(codeDocumentPath, CSharpSyntaxTree.ParseText(System.IO.File.ReadAllText(codeDocumentPath)).GetRoot());

            var entryPointData = codeSourceFile.RootSyntaxNode.ParseEntryPoint(codeDocumentPath);

            return 
                entryPointData.InArgs.Select(x =>
                {
                    // An unresolved type keeps its source text, so a type name "Foo" that cannot
                    // be resolved yields Type "Foo".
                    var type = TypeResolver.ResolveType(x.TypeInfo.TypeName, entryPointData.Usings);

                    return new WorkflowArgumentInfo()
                    {
                        Name = x.TypeInfo.IdentifierName,
                        Type = type?.AssemblyQualifiedName ?? x.TypeInfo.TypeName,
                        Direction = System.Activities.ArgumentDirection.In,
                        Required = true,
                        HasDefault = x.DefaultValueExpression != null,
                        DefaultValue = x.DefaultValueExpression?.ToString()
                    };
                }).Concat(
                    entryPointData.OutArgs.Where(x => x.TypeName != "void").Select(x => 
                    {
                        var type = TypeResolver.ResolveType(x.TypeName, entryPointData.Usings);

                        return new WorkflowArgumentInfo()
                        {
                            Name = x.IdentifierName,
                            Direction = System.Activities.ArgumentDirection.Out,
                            Type = type?.AssemblyQualifiedName ?? x.TypeName
                        };
                    }))
                .Concat(
                    entryPointData.InOutArgs.Select(x => 
                    {
                        var type = TypeResolver.ResolveType(x.TypeName, entryPointData.Usings);

                        // In/out arguments are marked required, while out arguments keep the
                        // default Required value.
                        return new WorkflowArgumentInfo()
                        {
                            Name = x.IdentifierName,
                            Direction = System.Activities.ArgumentDirection.InOut,
                            Type = type?.AssemblyQualifiedName ?? x.TypeName,
                            Required = true
                        };
                    }));
        }
    }
}
