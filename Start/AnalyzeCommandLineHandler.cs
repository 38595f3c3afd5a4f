/*
 * Defines the analyze verb's arguments and its handler, which runs the standalone workflow
 * analyzer on one project.json with validation and analysis both on. The returned messages are
 * printed sorted by file path and error code, one per line. Relative project and rules-config
 * paths are resolved against the current directory before the call.
 */
using System.Text;
using CommandLine;
using UiPath.Analyzer.Shared;
using UiPath.Studio.App.CommandLine;
using UiPath.Studio.Contracts;
using UiPath.Workflow.StandaloneAnalyzer;
using UiPath.Workflow.StandaloneAnalyzer.Interfaces;

namespace UiPath.Studio.CommandLine;

[Verb("analyze", HelpText = "Analyzes a project's workflows with the workflow analyzer's rules and prints their messages.")]
public sealed class AnalyzeArguments
{
    [Value(0, MetaName = "project.json", Required = true, HelpText = "The project file of the project to analyze.")]
    public string ProjectJsonPath { get; set; }

    [Option('c', "rules-config", Required = false, HelpText = "A rules configuration file, or a governance policy (see --rules-config-type).")]
    public string RulesConfigFile { get; set; }

    [Option('t', "rules-config-type", Required = false, Default = RulesConfigFileType.Default, HelpText = "Default, AutomationOps or Studio.")]
    public RulesConfigFileType RulesConfigType { get; set; }

    [Option('l', "trace-level", Required = false, Default = "Error", HelpText = "The level every rule reports at when no rules configuration is given.")]
    public string TraceLevel { get; set; }

    [Option("language", Required = false, Default = "en", HelpText = "The language of the messages.")]
    public string Language { get; set; }
}

/// <summary>
/// The analyze verb: the standalone analyzer (part 038) on one project, its messages one a line.
/// </summary>
public sealed class AnalyzeCommandLineHandler : BaseCommandLineHandler<AnalyzeArguments>
{
    public override string Selector => "analyze";

    protected override AnalyzeArguments GetExampleArguments() => new() { ProjectJsonPath = "project.json" };

    protected override async Task<ICommandLineExecuteResult> Execute(AnalyzeArguments args, ICommandLineExecutionContext executionContext)
    {
        // Only a given rules-config path is made absolute; a missing one stays null rather than
        // turning into the current directory.
        var messages = await WorkflowAnalyzerServiceFactory.CreateStandaloneAnalyzer().AnalyzeProject(
            Path.GetFullPath(args.ProjectJsonPath),
            action: AnalyzerAction.Validate | AnalyzerAction.Analyze,
            rulesConfigFile: args.RulesConfigFile == null ? null : Path.GetFullPath(args.RulesConfigFile),
            rulesConfigType: args.RulesConfigType,
            defaultTraceLevel: args.TraceLevel,
            language: args.Language);

        var text = new StringBuilder();
        // Only AnalyzerMessage results are printed, other message types are dropped; within one
        // file path, messages are ordered by error code.
        foreach (var message in messages.OfType<AnalyzerMessage>().OrderBy(m => m.FilePath).ThenBy(m => m.ErrorCode))
        {
            // Severity, code, file, activity name (falling back to the item's name), then the
            // description; the Replace closes the gap a single null part leaves, e.g. a null
            // FilePath turns "Error ST-001  Assign: text" into "Error ST-001 Assign: text".
            text.AppendLine($"{message.ErrorSeverity} {message.ErrorCode} {message.FilePath} {message.ActivityDisplayName ?? message.Item?.Name}: {message.Description}".Replace("  ", " "));
        }

        // TrimEnd drops the last line break; with no messages the verb still succeeds with an
        // empty message, which Main then does not print.
        return CommandLineExecuteResult.SuccessWithMessage(text.ToString().TrimEnd());
    }
}
