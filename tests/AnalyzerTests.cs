/*
 * Runs the workflow analyzer over sample projects in two ways, through the analyze command-line
 * verb and through the analysis service, and checks which rule codes come out. AnalyzerSample
 * supplies the project folders and both entry points. A rules configuration file, an inline
 * governance config or a profile narrows the set of rules that run. Two tests only convert policy
 * text into a rules configuration, without analyzing anything, and a last test drives the analyzer
 * callback through reflection. The collection turns off parallel runs because one test changes the
 * process's current folder, which other tests would otherwise see mid-run.
 */
using System.Diagnostics;
using Newtonsoft.Json;
using UiPath.Analyzer.Shared;
using UiPath.Analyzer.Shared.Args;
using UiPath.Analyzer.Shared.Governance.Models;
using UiPath.Analyzer.Shared.Service;
using UiPath.Analyzer.Shared.Governance.Services;
using UiPath.Studio.Analyzer;
using UiPath.Studio.App.CommandLine;
using UiPath.Studio.Contracts;
using UiPath.Studio.Governance.Services;
using UiPath.Workflow.StandaloneAnalyzer;
using Xunit;

namespace UiPath.Tests;

/// <summary>
/// The analysis engine on the sample projects of tests/data/analyzer: the rules of the rules
/// library, their default configuration, the rules configuration file and the governance filter.
/// </summary>
[CollectionDefinition(nameof(AnalyzerTests), DisableParallelization = true)]
public class AnalyzerTestsCollection
{
}

/// <remarks>Run alone (the analyze verb changes the process's current folder while it runs).</remarks>
[Collection(nameof(AnalyzerTests))]
public class AnalyzerTests
{
    /// <summary>
    /// Reduces the messages to their distinct error codes, so a rule broken in several places
    /// appears once and the tests check membership only.
    /// </summary>
    private static async Task<string[]> Analyze(string project, string rulesConfigFile = null) =>
        (await AnalyzerSample.Analyze(project, rulesConfigFile)).Select(m => m.ErrorCode).Distinct().ToArray();

    /// <summary>
    /// The options follow the project as given, e.g. "-c" and a path to apply a rules configuration
    /// file.
    /// </summary>
    private static Task<ICommandLineExecuteResult> AnalyzeVerb(string project, params string[] options) => AnalyzerSample.AnalyzeVerb(project, options);

    [Fact]
    public async Task AnalyzeVerbPrintsTheRulesABadProjectBreaks()
    {
        var result = await AnalyzeVerb("BadProject");

        // The exit code is 0 although rules are broken, because findings are reported in the
        // message and not as a failure.
        Assert.Equal(0, result.ExitCode);
        foreach (var code in new[] { "ST-NMG-001", "ST-NMG-008", "ST-MRD-008", "ST-PRR-004", "ST-USG-009" })
        {
            // Each code is searched as a substring of the printed text, so the layout around it
            // does not matter.
            Assert.Contains(code, result.Message);
        }
    }

    [Fact]
    public async Task AnalyzeVerbPrintsNothingForACleanProject()
    {
        var result = await AnalyzeVerb("CleanProject");

        Assert.Equal(0, result.ExitCode);
        // The message is passed as the failure text, so any unexpected finding is shown when the
        // assertion fails.
        Assert.True(string.IsNullOrEmpty(result.Message), result.Message);
    }

    [Fact]
    public async Task AnalyzeVerbWithARulesConfigDropsTheRuleItSwitchesOff()
    {
        // NamingOff.json sits next to the sample project and, as the assertions below show,
        // switches ST-NMG-001 off.
        var result = await AnalyzeVerb("BadProject", "-c", Path.Combine(AnalyzerSample.Directory("BadProject"), "NamingOff.json"));

        Assert.DoesNotContain("ST-NMG-001", result.Message);
        // Matching "Warning ST-MRD-008" also checks that the remaining rule still reports at
        // warning level with the file applied.
        Assert.Contains("Warning ST-MRD-008", result.Message);
    }

    [Fact]
    public async Task AnalyzerTakesAProjectFilePathRelativeToTheCurrentFolder()
    {
        // The current folder is saved so that finally can restore it even when an assertion
        // throws, since other tests resolve relative paths against it.
        var currentDirectory = Directory.GetCurrentDirectory();
        try
        {
            Directory.SetCurrentDirectory(AnalyzerSample.Directory(""));
            // The project path is relative, so it resolves only because the current folder was
            // just set to the samples' root.
            var messages = await WorkflowAnalyzerServiceFactory.CreateStandaloneAnalyzer().AnalyzeProject(Path.Combine("BadProject", "project.json"));
            // OfType keeps only the AnalyzerMessage items of the returned sequence before looking
            // for the naming rule.
            Assert.Contains(messages.OfType<AnalyzerMessage>(), m => m.ErrorCode == "ST-NMG-001");
        }
        finally
        {
            Directory.SetCurrentDirectory(currentDirectory);
        }
    }

    [Fact]
    public async Task AnalyzeVerbChecksAnEnabledTestCase()
    {
        // Builds a throwaway project in a fresh temporary folder from BadProject's Main.xaml,
        // which leaves the sample itself unchanged.
        var (bad, project) = (AnalyzerSample.Directory("BadProject"), Directory.CreateTempSubdirectory().FullName);
        File.Copy(Path.Combine(bad, "Main.xaml"), Path.Combine(project, "Main.xaml"));
        const string testCase = """{ "testCaseId": "0624663a-6ed8-44f7-af39-d8c68ed2e535", "editingStatus": "Finalized", "fileName": "Main.xaml" }""";
        // Splices a fileInfoCollection entry into designOptions by plain text replacement, which
        // marks Main.xaml as a finalized test case. This works only if the sample's project.json
        // contains exactly the text "designOptions": {, and the doubled braces are interpolation
        // escapes for literal braces.
        File.WriteAllText(Path.Combine(project, "project.json"), File.ReadAllText(Path.Combine(bad, "project.json"))
            .Replace("\"designOptions\": {", $"\"designOptions\": {{ \"fileInfoCollection\": [ {testCase} ],"));

        // The file marked as an enabled test case is still analyzed, so its naming finding
        // appears.
        Assert.Contains("ST-NMG-001", (await AnalyzeVerb(project)).Message);
    }

    [Fact]
    public async Task BadProjectBreaksItsRules()
    {
        var codes = await Analyze("BadProject");

        Assert.Contains("ST-NMG-001", codes);
        Assert.Contains("ST-NMG-008", codes);
        Assert.Contains("ST-MRD-008", codes);
        Assert.Contains("ST-PRR-004", codes);
    }

    [Fact]
    public async Task CleanProjectHasNoMessages()
    {
        // Empty after Distinct means the analyzer returned no messages at all.
        Assert.Empty(await Analyze("CleanProject"));
    }

    [Fact]
    public async Task RulesConfigFileSwitchesARuleOff()
    {
        var codes = await Analyze("BadProject", Path.Combine(AnalyzerSample.Directory("BadProject"), "NamingOff.json"));

        Assert.DoesNotContain("ST-NMG-001", codes);
        Assert.Contains("ST-MRD-008", codes);
    }

    [Fact]
    public async Task RuleAtLevelOffDoesNotRun()
    {
        // GetTempFileName creates an empty file, which is then overwritten with a one-rule
        // configuration.
        var file = Path.GetTempFileName();
        // Only ST-MRD-008 is listed, so the other rules keep their defaults, which is why
        // ST-NMG-001 still fires.
        File.WriteAllText(file, """{ "Rules": [ { "RuleId": "ST-MRD-008", "ErrorLevel": "Off" } ] }""");

        var codes = await Analyze("BadProject", file);

        Assert.DoesNotContain("ST-MRD-008", codes);
        Assert.Contains("ST-NMG-001", codes);
    }

    [Fact]
    public async Task GovernanceConfigKeepsOnlyTheRulesItLists()
    {
        // Deserializes the governance model from JSON, with one enabled rule raised to Error.
        var governance = JsonConvert.DeserializeObject<GovernanceRulesConfig>(
            """{ "Rules": [ { "RuleId": "ST-MRD-008", "IsEnabled": true, "ErrorLevel": "Error" } ] }""");

        var messages = await AnalyzerSample.Analyze("BadProject", governance: governance);

        // Every message must come from the single listed rule and carry its Error level; NotEmpty
        // keeps these All checks from passing on an empty list.
        Assert.All(messages, m => Assert.Equal("ST-MRD-008", m.ErrorCode));
        Assert.All(messages, m => Assert.Equal(TraceLevel.Error, m.ErrorSeverity));
        Assert.NotEmpty(messages);
    }

    [Fact]
    public async Task BusinessProfileRunsOnlyBusinessRules()
    {
        // The default run of this project reports ST-MRD-008, and the Business profile must leave
        // it out.
        var messages = await AnalyzerSample.Analyze("BadProject", profile: "Business");

        Assert.DoesNotContain(messages, m => m.ErrorCode == "ST-MRD-008");
    }

    [Fact]
    public async Task BrokenRulesConfigFileIsAnError()
    {
        var file = Path.GetTempFileName();
        File.WriteAllText(file, "{ not json");

        // ThrowsAnyAsync also accepts subclasses of JsonException, so any parse exception of that
        // family counts.
        await Assert.ThrowsAnyAsync<JsonException>(() => Analyze("BadProject", file));
    }

    [Fact]
    public void AutomationOpsPolicyBecomesARulesConfig()
    {
        // The policy gives its values as strings ("false", "true") under hyphenated keys, and the
        // converter must turn them into typed rules.
        const string policy = """
            { "Data": {
                "analyzer-allow-edit": "false",
                "embedded-rules-config-rules": [
                  { "code-embedded-rules-config-rules": "ST-NMG-001", "is-enabled-embedded-rules-config-rules": "false", "default-action": "Error" },
                  { "code-embedded-rules-config-rules": "ST-MRD-008", "is-enabled-embedded-rules-config-rules": "true" } ],
                "embedded-rules-config-counter": [] } }
            """;

        // The Warning passed in is the level given to rules whose entry has no default-action.
        var config = new AutomationOpsGovernanceRulesConfigConverter(new AnalyzerRulesProcessor())
            .GetGovernanceAnalyzerConfig(policy, TraceLevel.Warning);
        var rules = GovernanceRulesConfigConverter.GovernanceConfigToResult(config, TraceLevel.Warning).Config.Rules;

        // ST-NMG-001 stays in the result although it is disabled, keeping its Error action.
        // ST-MRD-008 has no default-action, so it gets the Warning default.
        Assert.False(rules.Single(r => r.RuleId == "ST-NMG-001").IsEnabled);
        Assert.Equal(TraceLevel.Error, rules.Single(r => r.RuleId == "ST-NMG-001").ErrorLevel);
        Assert.Equal(TraceLevel.Warning, rules.Single(r => r.RuleId == "ST-MRD-008").ErrorLevel);
    }

    [Fact]
    public void StudioPolicyWithAReferencedFileGivesThatFile()
    {
        // The profile names a referenced rules file instead of listing rules.
        const string policy = """
            { "Profiles": { "Development": { "Analyzer": { "AllowEdit": false, "ReferencedRulesConfigFile": "/rules/RuleConfig.json" } } } }
            """;

        var config = new StudioGovernanceRulesConfigConverter(new GovernanceJsonSerializer())
            .GetGovernanceAnalyzerConfig(policy, TraceLevel.Warning);
        var result = GovernanceRulesConfigConverter.GovernanceConfigToResult(config, TraceLevel.Warning);

        // The result carries only the path and no inline config, so loading the referenced file is
        // left to the caller.
        Assert.Equal("/rules/RuleConfig.json", result.RuleConfigPath);
        Assert.Null(result.Config);
    }

    [Fact]
    public void AnAnalyzerProcessThatEndsEarlyEndsTheWaitForItsWork()
    {
        // The callback type is not public, so it is looked up by name and created through
        // reflection with nonPublic: true.
        var callback = (IStudioAnalyzerCallback)Activator.CreateInstance(typeof(WorkflowAnalyzerServiceFactory).Assembly
            .GetType("UiPath.Workflow.StandaloneAnalyzer.WorkflowAnalyzerCallback")!, nonPublic: true);
        // The wait is started before the termination, so the test can see whether the termination
        // ends a wait that is already pending.
        var waiting = (Task<bool>)callback.GetType().GetMethod("EnsureWorkCompleted")!.Invoke(callback, null)!;

        callback.HandleProcessTerminated();

        // IsCompleted is read without awaiting, so the wait must already have ended; a wait left
        // pending makes the test fail instead of hanging.
        Assert.True(waiting.IsCompleted);
    }
}
