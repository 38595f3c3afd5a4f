using UiPath.Analyzer.Shared;
using UiPath.Analyzer.Shared.Args;
using UiPath.Analyzer.Shared.Governance.Models;
using UiPath.Analyzer.Shared.Service;
using UiPath.Studio.Analyzer;
using UiPath.Studio.App.CommandLine;
using UiPath.Studio.Contracts;
using UiPath.Studio.Workflow.Shared.Interfaces;
using UiPath.Studio.Workflow.Shared.Services;
using UiPath.Studio.Workflow.Shared.Validation;

namespace UiPath.Tests;

/// <summary>
/// The analysis engine, or the start's analyze verb, run on a sample project of tests/data/analyzer
/// (shared by AnalyzerTests, AnalyzerModelTests and Part020Tests).
/// </summary>
internal static class AnalyzerSample
{
    public static string Directory(string name) => Path.Combine(AppContext.BaseDirectory, "data", "analyzer", name);

    private sealed class Callback : IWorkflowAnalyzerCallback
    {
        public List<AnalyzerMessage> Messages { get; } = new();
        public Task<bool> SendMessage(AnalyzerMessage message) => SendMessages([message]);
        public Task<bool> SendMetadataMessage(AnalyzerMetadataMessage metadataMessage) => Task.FromResult(true);
        public Task JobCompleted(WorkItem item) => Task.CompletedTask;
        public Task<bool> SendMetadataMessages(AnalyzerMetadataMessage[] metadataMessages) => Task.FromResult(true);
        public Task WorkCompleted(bool isValid) => Task.CompletedTask;

        public Task<bool> SendMessages(AnalyzerMessage[] analyzerMessages)
        {
            Messages.AddRange(analyzerMessages);
            return Task.FromResult(true);
        }
    }

    /// <summary>The work item of a sample project; the clean one also names its Automation Hub idea (ST-USG-034).</summary>
    private static ProjectWorkItem WorkItem(string directory, (string Name, string Version)[] packages) => new()
    {
        AutomationHubIdeaUrl = Path.GetFileName(directory) == "CleanProject" ? "https://127.0.0.1/ideas/1" : null,
        Directory = directory,
        Path = Path.Combine(directory, "project.json"),
        DisplayName = Path.GetFileName(directory),
        EntryPoint = Path.Combine(directory, "Main.xaml"),
        ExpressionLanguage = "VisualBasic",
        ProjectOutputType = "Process",
        ProjectProfileType = "Development",
        Files = System.IO.Directory.GetFiles(directory, "*.xaml").Select(f => new WorkItem { Path = f }).ToArray(),
        PackageReferences = packages.Select(p => new PackageReference { Name = p.Name, Version = p.Version }).ToArray()
    };

    /// <summary>The start's analyze verb (standalone analyzer of part 038) on a sample project.</summary>
    public static async Task<ICommandLineExecuteResult> AnalyzeVerb(string project, params string[] options)
    {
        // The tests' standard input is not the command line's #json input.
        Environment.SetEnvironmentVariable(CommandLineExecutionContext.ENV_VAR_DISABLE_REDIRECTED_INPUT, "1");
        // The analyzer makes the project folder the process's current folder; the other tests read relative paths.
        var currentDirectory = System.IO.Directory.GetCurrentDirectory();
        try
        {
            return await Studio.CommandLine.Program.CreateServiceLocator().ResolveType<ICommandLineService>()
                .TryExecute(["analyze", Path.Combine(Directory(project), "project.json"), .. options]);
        }
        finally
        {
            System.IO.Directory.SetCurrentDirectory(currentDirectory);
        }
    }

    public static async Task<List<AnalyzerMessage>> Analyze(string project, string rulesConfigFile = null, GovernanceRulesConfig governance = null,
        string profile = "Development", params (string Name, string Version)[] packages)
    {
        var callback = new Callback();
        var analyzer = new WorkflowAnalyzer(new RuleLoader(), callback,
            new LightValidationService(new Lazy<IErrorSourceFactoryService>(() => new ErrorSourceFactoryService())));
        if (rulesConfigFile != null)
        {
            await analyzer.SetCustomRuleConfigFilePath(rulesConfigFile);
        }
        await analyzer.SetRulesFilters(governance, AnalyzerService.GetApplicableRuleFilters(profile));
        await analyzer.LoadAssembliesAndConfiguration([], profile, false);
        await analyzer.AnalyzeProject(WorkItem(Directory(project), packages));
        return callback.Messages;
    }
}
