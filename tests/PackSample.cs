using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using NuGet.Frameworks;
using NuGet.Packaging;
using NuGet.Versioning;

namespace UiPath.Tests;

/// <summary>What the pack, restore and publish tests share: the start's verbs, copies of tests/data, packages made here.</summary>
internal static class PackSample
{
    /// <summary>The start's verbs, run through its command line; the working folder a pack moves to is put back.</summary>
    public static async Task<UiPath.Studio.Contracts.ICommandLineExecuteResult> RunVerb(params string[] args)
    {
        Environment.SetEnvironmentVariable(UiPath.Studio.App.CommandLine.CommandLineExecutionContext.ENV_VAR_DISABLE_REDIRECTED_INPUT, "1");
        var currentDirectory = Environment.CurrentDirectory;
        try
        {
            return await UiPath.Studio.CommandLine.Program.CreateServiceLocator()
                .ResolveType<UiPath.Studio.Contracts.ICommandLineService>().TryExecute(args);
        }
        finally
        {
            Environment.CurrentDirectory = currentDirectory;
        }
    }

    /// <summary>A copy of the folder tests/data/<paramref name="name"/>, with its subfolders, in <paramref name="parent"/>.</summary>
    public static string CopyData(string name, string parent)
    {
        var source = Path.Combine(AppContext.BaseDirectory, "data", name);
        var project = Path.Combine(parent, name);
        foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
        {
            var target = Path.Combine(project, Path.GetRelativePath(source, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }
        return project;
    }

    /// <summary>A package in <paramref name="folder"/> with the given dependencies (at 1.0.0) and content files, beside content/&lt;id&gt;.txt.</summary>
    public static string MakePackage(string folder, string id, string version, string[] dependencies = null, params (string Name, string Text)[] content)
    {
        var builder = new PackageBuilder { Id = id, Version = NuGetVersion.Parse(version), Description = id };
        builder.Authors.Add("tests");
        builder.DependencyGroups.Add(new PackageDependencyGroup(NuGetFramework.AnyFramework,
            (dependencies ?? []).Select(d => new global::NuGet.Packaging.Core.PackageDependency(d, VersionRange.Parse("1.0.0")))));
        foreach (var (name, text) in content.Append((id + ".txt", id)))
        {
            builder.Files.Add(new PhysicalPackageFile(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(text))) { TargetPath = "content/" + name });
        }
        var path = Path.Combine(Directory.CreateDirectory(folder).FullName, $"{id}.{version}.nupkg");
        using (var stream = File.Create(path))
        {
            builder.Save(stream);
        }
        return path;
    }

    /// <summary>The full names of the types an assembly defines.</summary>
    public static List<string> TypeNames(string assemblyPath)
    {
        using var pe = new PEReader(File.OpenRead(assemblyPath));
        var reader = pe.GetMetadataReader();
        return reader.TypeDefinitions.Select(h => reader.GetTypeDefinition(h)).Select(t => $"{reader.GetString(t.Namespace)}.{reader.GetString(t.Name)}").ToList();
    }
}
