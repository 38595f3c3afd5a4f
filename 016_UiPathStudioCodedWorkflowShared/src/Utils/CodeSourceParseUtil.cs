using System.CodeDom.Compiler;
using System.IO.Abstractions;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CSharp;
using UiPath.Shared.Extensions;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;

namespace UiPath.Studio.CodedWorkflow.Shared.Utils;

public static class CodeSourceParseUtil
{
    private static CSharpCodeProvider _codeProvider = new();

    /// <summary>
    /// Class and Variable names that are not allowed.
    /// </summary>
    private static HashSet<string> _staticblackListItems => new()
    {
        "CodedWorkflow",
        "Coded Workflow",
        "CodedWorkflow.cs"
    };

    public static List<CodeSourceFile> GetSourceFileDefinitions(IFileSystem fileSystem, IEnumerable<string> cSharpSourceFiles)
    {
        var sourceFilesDefinitions = new List<CodeSourceFile>();
        foreach (var cSharpSourceFile in cSharpSourceFiles)
        {
            try
            {
                if (CSharpSyntaxTree.ParseText(fileSystem.File.ReadAllText(cSharpSourceFile)).TryGetRoot(out var root))
                    sourceFilesDefinitions.Add(new CodeSourceFile(cSharpSourceFile, root));
                else
                    sourceFilesDefinitions.Add(new CodeSourceFile(cSharpSourceFile, null));
            }
            catch (Exception)
            {
                sourceFilesDefinitions.Add(new CodeSourceFile(cSharpSourceFile, null));
            }
        }
        return sourceFilesDefinitions;
    }

    public static bool IsCodeSourceFile(string path)
    {
        string extension = Path.GetExtension(path);
        return extension == ".cs";
    }

    public static bool IsSourceValid(string path)
    {
        return IsCodeSourceFile(path) && File.Exists(path);
    }

    /// <summary>
    /// Generate a valid namespace for a class
    /// </summary>
    /// <param name="codedIdentifier">the identifier for the workflow</param>
    /// <remarks>This is used for the class namespace and helper methods usage</remarks>
    /// <returns>The valid name computed from the identifier</returns>
    public static string GenerateValidNamespace(string codedIdentifier, string relativeFilePath = null)
        => GenerateValidNamespace(codedIdentifier, _staticblackListItems, relativeFilePath);


    /// <summary>
    /// Generate a valid namespace for a class, adding a blacklist of values
    /// </summary>
    /// <param name="codedIdentifier">the identifier for the workflow</param>
    /// <param name="blackListItems">the values in this list are not allowed for the namespace</param>
    /// <remarks>This is used for the class namespace and helper methods usage</remarks>
    /// <returns>The valid name computed from the identifier with a directory appended</returns>
    public static string GenerateValidNamespace(string codedIdentifier, HashSet<string> blackListItems, string relativeFilePath = null)
    {
        string classValidNamespace = GetValidNamespace(codedIdentifier, blackListItems: blackListItems);

        if (string.IsNullOrEmpty(Path.GetDirectoryName(relativeFilePath)))
            return classValidNamespace;

        foreach (string subNamespace in Path.GetDirectoryName(relativeFilePath).Split(new char[] { Path.DirectorySeparatorChar }))
        {
            classValidNamespace += $".{GetValidNamespace(subNamespace, blackListItems:blackListItems)}";
        }

        return classValidNamespace;
    }

    public static Dictionary<IWorkflowEntrypoint, string> GetMethodsNames(IWorkflowEntrypoint[] workflows, string targetDirectory)
    {
        var methodsIdentifiers = new Dictionary<string, IWorkflowEntrypoint>();
        foreach (var workflow in workflows)
        {
            var methodIdentifier = GenerateValidIdentifier(Path.GetFileNameWithoutExtension(workflow.FilePath));
            var complexMethodIdentifier = GenerateValidIdentifier(Path.ChangeExtension(workflow.FilePath.MakeRelative(targetDirectory), null));

            if (!methodsIdentifiers.ContainsKey(methodIdentifier))
            {
                methodsIdentifiers.Add(methodIdentifier, workflow);
            }
            else if (!methodsIdentifiers.ContainsKey(complexMethodIdentifier))
            {
                methodsIdentifiers.Add(complexMethodIdentifier, workflow);
            }
            else
            {
                methodsIdentifiers.Add(GenerateValidIdentifier(workflow.FilePath.MakeRelative(targetDirectory)), workflow);
            }
        }
        return methodsIdentifiers.ToDictionary(x => x.Value, x => x.Key);
    }

    public static string GenerateValidIdentifier(string identifier)
    {
        identifier = Regex.Replace(identifier, @"[^\w_]", "_");
        identifier = ReplaceAnySpecialExceptDot(identifier);
        while (!_codeProvider.IsValidIdentifier(identifier))
        {
            identifier += "_";
        }

        return identifier;
    }

    /// <summary>
    /// Helper method to get a valid C# Class Namespace value
    /// </summary>
    /// <param name="value">The value to be converted</param>
    private static string GetValidNamespace(string value, HashSet<string> blackListItems = null)
    {
        var splitContainers = ReplaceAnySpecialExceptDot(value).Split('.');

        StringBuilder namespaceBuilder = new StringBuilder();

        foreach (var item in splitContainers)
        {
            var newNamespaceSegment = item;

            if ((!string.IsNullOrEmpty(item) && char.IsDigit(item[0])) || blackListItems?.Contains(newNamespaceSegment) == true)
                newNamespaceSegment = "_" + item;

            namespaceBuilder.Append($".{newNamespaceSegment}");
        }

        return namespaceBuilder.ToString().Trim('.');
    }

    private static string ReplaceAnySpecialExceptDot(string value)
    {
        var splittedValue = Regex.Replace(value, @"[^\w.]", "");

        if (!XmlConvert.IsStartNCNameChar(splittedValue[0]))
            splittedValue = "_" + splittedValue;

        for (int i = 1; i < splittedValue.Length; i++)
        {
            if (!XmlConvert.IsNCNameChar(splittedValue[i]))
                splittedValue = splittedValue.Replace(splittedValue[i], '_');
        }

        return splittedValue;
    }
}
