/*
 * Gathers workflow information and turns it into activity metadata, and also produces hashes,
 * normalized paths and snippets of C# source text for generated code. Workflow information comes
 * first from a JSON file beside the workflow and otherwise from the ActivityBuilder.
 * BuildActivityMetadata then merges that information with the builder's properties, describing
 * each property through GetGenericType and GetDirectionFromType. The hash helpers hex-encode their
 * digests through UiPathStudioSharedDuplicates.ToHashString, and the two statement builders return
 * C# expression text rather than values.
 */
using System.Activities;
using System.Activities.Presentation.Annotations;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using UiPath.ActivitiesMetadata;
using UiPath.ActivityCompiler.CompilerV2;
using UiPath.CodedWorkflows;
using UiPath.Shared;
using UiPath.StudioCommon.ActivitiesMetadata;
using UiPath.WorkflowProcessor.Common;
using UiPath.WorkflowProcessor.Common.Utils;

namespace UiPath.ActivityCompiler.Utils;

internal static class CompilerUtils
{
    /// <summary>
    /// A string that does not parse yields an empty Version (0.0) instead of an error.
    /// </summary>
    internal static Version GetVersion(string versionString)
    {
        if (!versionString.TryParse(out var version))
        {
            version = new();
        }

        return version;
    }

    internal static WorkflowInformation GetWorkflowInformation(string workflowPath, ActivityBuilder activityBuilder)
    {
        // A sidecar JSON file wins outright, and its stored DisplayName is kept as it is.
        var info = GetWorkflowInformation(workflowPath);
        if (info != null)
        {
            return info;
        }

        info = WorkflowInformationHelper.ExtractInformation(activityBuilder);
        // Extraction can yield null, so an empty info object takes its place.
        info ??= new();
        info.DisplayName = Path.GetFileNameWithoutExtension(workflowPath);
        return info;
    }

    internal static WorkflowInformation GetWorkflowInformation(string workflowPath)
    {
        try
        {
            // The sidecar sits next to the workflow with .json appended, so Main.xaml is read from
            // Main.xaml.json.
            var jsonPath = $"{workflowPath}.json";
            if (File.Exists(jsonPath))
            {
                return JsonParser.DeserializeObject<WorkflowInformation>(File.ReadAllText(jsonPath), TypeNameHandling.Auto);
            }
        }
        catch (Exception ex)
        {
            // Unreadable or malformed JSON is only traced, and callers get null, the same result
            // as when no file exists.
            ex.Trace();
        }

        return null;
    }

    public static ActivityInformationMetadata BuildActivityMetadata(
        WorkflowInformation workflowInformation,
        string workflowRelativePath,
        string classNamespace,
        string className,
        ActivityBuilder activityBuilder)
    {
        // Without workflow information there is no metadata, so callers must handle null.
        if (workflowInformation == null)
        {
            return null;
        }

        // The icon key is the workflow's relative path with the icon's extension added, so path
        // a/b and icon x.png give a/b.png. With no icon file name there is no key.
        var bin = !string.IsNullOrEmpty(workflowInformation.OriginalIconFileName)
            ? workflowRelativePath + Path.GetExtension(workflowInformation.OriginalIconFileName)
            : null;
        var allArguments = GetPropertiesMetadata();

        // Category keys are the distinct argument categories in first-seen argument order. They
        // are null when the information has no argument list.
        var activityMetadata = new ActivityInformationMetadata
        {
            Activity = new()
            {
                DisplayNameKey = workflowInformation.DisplayName,
                ActivityColor = workflowInformation.Color,
                DescriptionKey = workflowInformation.Tooltip,
                FullName = $"{classNamespace}.{className}",
                IconKey = bin,
                Properties = allArguments.Select(m => m.Property).ToList(),
                OrderedCategoryDisplayNameKeys = workflowInformation?.Arguments?.Select(argument => argument.Category)
                    .Distinct()
                    .ToList()
            },
            Properties = allArguments
        };

        return activityMetadata;

        IReadOnlyCollection<PropertyInformationMetadata> GetPropertiesMetadata()
        {
            var arguments = workflowInformation?.Arguments;
            // Each builder property starts with its own name as its display key and its annotation
            // as its tooltip. It is required only if it carries RequiredArgumentAttribute.
            var dynamicActivityProperty = activityBuilder.Properties.Select(p => new PropertyInformationMetadata
            {
                Property = new()
                {
                    Name = p.Name,
                    DisplayNameKey = p.Name,
                    TooltipKey = Annotation.GetAnnotationText(p),
                    IsRequired = p.Attributes.Any(x => x is RequiredArgumentAttribute),
                    IsVisible = true,
                    IsPrincipal = true,
                },
                Type = GetGenericType(p.Type), Direction = GetDirectionFromType(p.Type)
            }).ToList();

            // Without an argument list, the entries built from the builder are returned unchanged.
            if (arguments == null)
            {
                return dynamicActivityProperty;
            }

            // Properties with no argument of the same name are kept and appended after the matched
            // ones, so they are not lost.
            var propertiesToInclude = dynamicActivityProperty.Where(p => !arguments.Any(an => an.Name == p.Name));

            var orderIndex = 0;
            // Join follows the order of the argument list and drops any argument whose name
            // matches no builder property, while type and direction still come from the builder
            // property. orderIndex counts 0, 1, 2 as ToList enumerates the query.
            return workflowInformation.Arguments.Join(dynamicActivityProperty, @as => @as.Name, p => p.Name, (by, p) => new
            {
                Argument = by,
                Property = p
            }).Select(ca => new PropertyInformationMetadata
            {
                Property = new()
                {
                    Name = ca.Argument.Name,
                    DisplayNameKey = ca.Argument.DisplayName,
                    Category = new()
                    {
                        Name = ca.Argument.Category,
                    },
                    IsRequired = ca.Argument.IsRequired,
                    IsVisible = true,
                    IsPrincipal = ca.Argument.IsPrincipal,
                    Widget = ca.Argument.Widget == null ? null : new WidgetInformation
                    {
                        Type = ca.Argument.Widget
                    },
                    TooltipKey = ca.Argument.Tooltip,
                    PlaceholderKey = ca.Argument.Placeholder,
                    OrderIndex = orderIndex++
                },
                Type = ca.Property.Type,
                Direction = ca.Property.Direction,
                DataSourceItems = ca.Argument.DataSourceItems
            }).Union(propertiesToInclude).ToList();
        }
    }

    internal static Type GetGenericType(Type type)
    {
        // Only a generic Argument is unwrapped, so InArgument<string> gives string. A non-generic
        // Argument or any other type comes back as it is.
        if (!typeof(Argument).IsAssignableFrom(type) || !type.IsGenericType)
        {
            return type;
        }

        return type.GetGenericArguments()[0];
    }

    internal static ArgumentDirection GetDirectionFromType(Type type)
    {
        // InOut is tested first. Anything that is neither InOut nor In, including types that are
        // not arguments at all, is reported as Out.
        if (typeof(InOutArgument).IsAssignableFrom(type))
        {
            return ArgumentDirection.InOut;
        }

        if (typeof(InArgument).IsAssignableFrom(type))
        {
            return ArgumentDirection.In;
        }

        return ArgumentDirection.Out;
    }

    public static bool TryNormalizePathSeparators(this string path, out string filteredPath)
    {
        // filteredPath is assigned step by step, so on failure it holds the last value reached. A
        // null path throws inside Replace, and the method returns false with filteredPath null.
        filteredPath = path;

        try
        {
            filteredPath = filteredPath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            // On Windows this pattern matches one or more backslashes. So C:/a//b becomes C:\a\\b
            // after the first step and C:\a\b after this one.
            filteredPath = Regex.Replace(
                filteredPath,
                $"({Path.DirectorySeparatorChar}{Path.DirectorySeparatorChar})+",
                Path.DirectorySeparatorChar.ToString());
            return true;
        }
        catch (Exception e)
        {
            Trace.TraceError($"{nameof(TryNormalizePathSeparators)}{e}, HResult {e.HResult}");
        }

        return false;
    }

    public static string BuildContentRelativePathStatement(string contentFolderRelativePath)
    {
        // Null or empty input yields null instead of a statement.
        if (string.IsNullOrEmpty(contentFolderRelativePath))
        {
            return null;
        }

        // Builds C# source text, not a path: content\a becomes @"content\a".Replace('\\',
        // System.IO.Path.DirectorySeparatorChar), so the generated code swaps backslashes for the
        // separator of the machine it runs on.
        var prefix = "@\"";
        var charToReplace = "'\\\\'";
        var path = new StringBuilder();
        path.Append(prefix);
        path.Append(contentFolderRelativePath);
        path.Append('"');
        path.Append(".Replace(");
        path.Append(charToReplace);
        path.Append(", System.IO.Path.DirectorySeparatorChar)");
        return path.ToString();
    }

    public static string GetXamlHash(string workflowAbsolutePath)
    {
        // Hashes the file's bytes with SHA-256, giving 64 lowercase hex characters. The using
        // declaration releases the stream once hashing ends.
        using var fileStreamForHash = File.OpenRead(workflowAbsolutePath);
        return UiPathStudioSharedDuplicates.ToHashString(System.Security.Cryptography.SHA256.HashData(fileStreamForHash));
    }

    /// <summary>
    /// The files are passed to SourceFileHasher as an array, and its digest is hex-encoded the same
    /// way as in GetXamlHash.
    /// </summary>
    public static string GetSourceFilesHash(IEnumerable<string> sourceFiles) =>
        UiPathStudioSharedDuplicates.ToHashString(new SourceFileHasher().ComputeHash(sourceFiles.ToArray()).ToArray());

    public static string GenerateProjectPathConstantReplacement(GenerateLibraryRequest generateLibraryRequest)
    {
        // Returns C# expression text that the generated code evaluates, starting from the folder
        // of the running assembly.
        var relativePath =
            "System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + System.IO.Path.DirectorySeparatorChar";
        if (!generateLibraryRequest.EmbedMapperFunction)
        {
            return relativePath;
        }

        // With the mapper embedded, the expression climbs two folders and, unless compilation is
        // split, enters content. GetFullPath then resolves the dots, so an assembly in X/lib/net
        // gives X/content/.
        relativePath +=
            "+ \"..\" + System.IO.Path.DirectorySeparatorChar" +
            " + \"..\" + System.IO.Path.DirectorySeparatorChar";

        if (!generateLibraryRequest.IsSplitCompilation)
        {
            relativePath += " + \"content\" + System.IO.Path.DirectorySeparatorChar";
        }

        return $@"System.IO.Path.GetFullPath({relativePath})";
    }
}
