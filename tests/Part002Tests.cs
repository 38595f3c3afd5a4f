/*
 * Checks that RemoveUnusedDependenciesUtils.GetObjectBrowserContext still builds its package
 * mapping when one of the project's references is among the unresolved packages.
 */
using UiPath.Analyzer.Shared;
using UiPath.Analyzer.Shared.RemoveUnused;
using UiPath.NuGet;
using UiPath.Studio.App.Project;
using UiPath.Studio.Workflow.Shared.Project;
using Xunit;

namespace UiPath.Tests;

public class Part002Tests
{
    [Fact]
    public void ObjectBrowserContext_maps_the_restored_packages_when_a_reference_was_not_restored()
    {
        var restored = new ExtendedPackage
        {
            Package = new Package("Restored.Package", "1.0.0"),
            Dependencies = [("Restored.Dependency", "[1.0.0, )", "1.0.0")],
            Assemblies = [],
        };
        // Missing.Package appears only in the unresolved set, with no ExtendedPackage, and that
        // set ignores case.
        var restoreContext = new ProjectRestoreContext
        {
            Packages = [restored],
            UnresolvedPackages = new HashSet<string>(["Missing.Package"], StringComparer.OrdinalIgnoreCase),
        };
        PackageReference[] references =
        [
            new() { Name = "Restored.Package", Version = "1.0.0" },
            new() { Name = "Missing.Package", Version = "2.0.0" },
        ];

        // The last argument is a lambda that returns true for any input.
        var context = RemoveUnusedDependenciesUtils.GetObjectBrowserContext(references, restoreContext, _ => true);

        // A restored package's dependency maps back to the package that brought it; the unresolved
        // reference maps to itself but gets no top-level entry.
        Assert.Equal(["Restored.Package"], context.ProjectPackageMapping["Restored.Dependency"]);
        Assert.Equal(["Missing.Package"], context.ProjectPackageMapping["Missing.Package"]);
        Assert.False(context.TopLevelDependencyMapping.ContainsKey("Missing.Package"));
    }
}
