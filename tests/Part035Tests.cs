using System.IO.Abstractions;
using UiPath.Project;
using UiPath.Studio.AssemblyCompiler.Services;
using UiPath.Studio.JitAssemblyCompiler;
using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;
using Xunit;

namespace UiPath.Tests;

/// <summary>
/// Generated assemblies (part 035): the repair service has each provider generate its assemblies,
/// copies them into the project folder and removes the copies again.
/// </summary>
public class Part035Tests
{
    private sealed class Provider(string assembly) : IJitAssemblyProvider
    {
        public int GetNumberOfServices(IWorkflowProject project) => 1;
        public IEnumerable<string> GetAssembliesPaths(IWorkflowProject project) => [assembly];
        public ValueTask<IEnumerable<string>> GenerateAssemblies(IWorkflowProject project, IProgress<string> progress = null, CancellationToken ct = default)
        {
            File.WriteAllText(assembly, "assembly");
            return ValueTask.FromResult<IEnumerable<string>>([assembly]);
        }
    }

    [Fact]
    public async Task Repaired_assemblies_are_copied_to_the_project_folder_and_cleaned_up()
    {
        var root = Directory.CreateTempSubdirectory().FullName;
        var project = await new WorkflowProjectRepository().CreateNewJson(new CreateNewJsonArgs
        {
            FolderPath = Path.Combine(root, "Project"),
            Main = "Main.xaml",
            ExpressionLanguage = ExpressionLanguage.CSharp,
            TargetFramework = UiPath.Shared.TargetFramework.Windows,
            OutputType = UiPath.Project.ProjectData.OutputType.Process
        });
        var generated = Path.Combine(root, "Generated.dll");
        var providers = new AssemblyProviderCollection(null, null, null, null, null, null);
        providers.AddProvider(new Provider(generated));
        var service = new GeneratedAssembliesRepairService(new FileSystem(), providers);

        Assert.Equal(1, service.GetNumberOfServices(project));
        var repaired = (await service.RepairAllAssemblies(project, null)).ToList();
        service.CopyAssembliesToRoot(project, repaired);

        var copy = Path.Combine(project.ProjectDirectory, "Generated.dll");
        Assert.Equal([generated], repaired);
        Assert.True(File.Exists(copy));
        service.Cleanup();
        Assert.False(File.Exists(copy));
        Assert.True(File.Exists(generated));
    }
}
