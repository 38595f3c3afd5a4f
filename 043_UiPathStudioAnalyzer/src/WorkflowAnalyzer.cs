/*
 * Serves requests that configure and run the analysis rules, keeping configuration state between
 * calls. The rule loader is filled by LoadAssembliesAndConfiguration, which then calls
 * ReloadConfiguration. ReloadConfiguration rebuilds each rule's enablement, level and parameters
 * from the file path and governance config set earlier by SetCustomRuleConfigFilePath and
 * SetRulesFilters, so those setters must run before it or be followed by
 * NotifyConfigurationChanged. Analysis reads workflow files into models, hands project and
 * workflow objects to each applicable rule through reflection, turns the results into messages and
 * reports them through the callback in Complete. CancelAll replaces the shared token source, and a
 * running analysis keeps the token it captured when it started.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UiPath.Analyzer.Shared;
using UiPath.Analyzer.Shared.Args;
using UiPath.Analyzer.Shared.Governance.Models;
using UiPath.Analyzer.Shared.Governance.Services;
using UiPath.Analyzer.Shared.Interfaces;
using UiPath.Shared;
using UiPath.Shared.Workflow;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Inspection;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.Analyzer.Rules.Configuration;
using UiPath.Ipc;
using UiPath.Studio.Ipc.Shared;
using UiPath.Studio.Workflow.Shared.Validation;

namespace UiPath.Studio.Analyzer;

/// <summary>
/// Runs the loaded rules on a project: reads its workflows into inspection models, inspects each
/// model with every enabled rule that applies to it and sends the rules' messages back through
/// the callback, then reports the work completed.
/// </summary>
public sealed class WorkflowAnalyzer : IWorkflowAnalyzer
{
    /// <summary>
    /// Holds the rule and counter objects that every configuration and analysis method reads and
    /// changes in place, so edits made by UpdateRules last until the next reload.
    /// </summary>
    private readonly IRuleLoader _ruleLoader;
    private readonly IWorkflowAnalyzerCallback _callback;
    private readonly ILightValidationService _lightValidationService;
    /// <summary>
    /// Read by ReloadConfiguration and written by SaveRules; null or empty means no configuration
    /// file is used.
    /// </summary>
    private string _customRuleConfigFilePath;
    private GovernanceRulesConfig _governanceRulesConfig;
    /// <summary>
    /// An empty list turns off scope filtering in IsApplicable.
    /// </summary>
    private List<string> _ruleFilters = [];
    /// <summary>
    /// Replaced by CancelAll, so each Analyze call reads the token once at its start.
    /// </summary>
    private CancellationTokenSource _cancellation = new();

    public WorkflowAnalyzer(IRuleLoader ruleLoader, IWorkflowAnalyzerCallback callback, ILightValidationService lightValidationService)
    {
        _ruleLoader = ruleLoader;
        _callback = callback;
        _lightValidationService = lightValidationService;
    }

    public Task Handshake(Message<HandshakeArgs> message) => Task.CompletedTask;

    public Task SetAdditionalRuleFolder(string additionalRuleFolder, string fileFilter = default)
    {
        _ruleLoader.SetAdditionalRuleFolder(additionalRuleFolder, fileFilter);
        return Task.CompletedTask;
    }

    public Task SetCustomRuleConfigFilePath(string configFilePath)
    {
        _customRuleConfigFilePath = configFilePath;
        return Task.CompletedTask;
    }

    public Task SetRulesFilters(GovernanceRulesConfig rulesConfig, List<string> ruleFilters)
    {
        _governanceRulesConfig = rulesConfig;
        // Null becomes an empty list, so the Count check in IsApplicable cannot fail on it.
        _ruleFilters = ruleFilters ?? [];
        return Task.CompletedTask;
    }

    public Task LoadAssembliesAndConfiguration(string[] paths, string profileKey, bool hasSettings)
    {
        // Each assembly is loaded on its own; a failure is traced and skipped, so the remaining
        // paths and the rule loading still run.
        foreach (var path in paths ?? [])
        {
            try
            {
                System.Reflection.Assembly.LoadFrom(path);
            }
            catch (Exception ex)
            {
                ex.Trace(nameof(LoadAssembliesAndConfiguration));
            }
        }

        // After the first call the loader only records the new profile and returns, but the
        // configuration below is rebuilt on every call.
        _ruleLoader.LoadRulesAndCounters(profileKey);
        return ReloadConfiguration();
    }

    /// <summary>
    /// Puts every rule and counter back to its default configuration, then applies the rules
    /// configuration file and the governance rules config, in that order.
    /// </summary>
    public Task ReloadConfiguration()
    {
        // Null when no path is set or the file is missing, in which case every value below falls
        // back to its default.
        var fileConfig = ReadRuleConfig(_customRuleConfigFilePath);
        var filter = new AnalyzerGovernanceFilterService(_governanceRulesConfig);
        foreach (var rule in _ruleLoader.GetRules())
        {
            // Ids are matched with case-sensitive string equality, and the first entry wins when
            // the file lists an id twice.
            var fromFile = fileConfig?.Rules?.FirstOrDefault(r => r.RuleId == rule.Id);
            // The entry lists every parameter key the rule declares, with the file's value or
            // null, so the filter receives the rule's full parameter set.
            var entry = new RuleEntry
            {
                RuleId = rule.Id,
                IsEnabled = fromFile?.IsEnabled,
                ErrorLevel = fromFile?.ErrorLevel,
                Parameters = rule.Parameters.Values.Select(p => new ParameterEntry
                {
                    Name = p.Key,
                    Value = fromFile?.Parameters?.FirstOrDefault(f => f.Name == p.Key)?.Value
                }).ToList()
            };
            // All values are read back from the entry after Accept, so anything the governance
            // filter writes into it takes precedence over the file.
            filter.Accept(entry);
            // A null IsEnabled is kept as is; IsApplicable resolves it to DefaultIsEnabled.
            rule.IsEnabled = entry.IsEnabled;
            // A missing level falls back to DefaultErrorLevel, which UpdateRules can change and
            // which this reload never resets.
            rule.ErrorLevel = entry.ErrorLevel ?? rule.DefaultErrorLevel;
            SetParameters(rule.Parameters, entry.Parameters);
        }

        foreach (var counter in _ruleLoader.GetCounters())
        {
            var fromFile = fileConfig?.Counters?.FirstOrDefault(c => c.CounterId == counter.Id);
            var entry = new CounterEntry { CounterId = counter.Id, IsEnabled = fromFile?.IsEnabled };
            filter.Accept(entry);
            counter.IsEnabled = entry.IsEnabled;
        }

        return Task.CompletedTask;
    }

    private static RuleConfig ReadRuleConfig(string filePath)
    {
        if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
        {
            return null;
        }

        return JsonConvert.DeserializeObject<RuleConfig>(File.ReadAllText(filePath));
    }

    private static void SetParameters(Dictionary<string, Parameter> parameters, IEnumerable<ParameterEntry> values)
    {
        foreach (var parameter in parameters.Values)
        {
            // A missing or null value restores the default: with values null, or an entry {Name
            // "Max", Value null}, a parameter "Max" defaulting to "30" becomes "30". So an update
            // without parameters resets every parameter.
            parameter.Value = values?.FirstOrDefault(v => v.Name == parameter.Key)?.Value ?? parameter.DefaultValue;
        }
    }

    public Task<IReadOnlyCollection<ConfigurationEntry>> GetRules()
    {
        // The scopes are joined with commas, and a rule without scopes gets an empty string.
        var rules = _ruleLoader.GetRules().Select(rule => new ConfigurationEntry
        {
            IsRule = true,
            Id = rule.Id,
            Description = rule.Name,
            Scope = string.Join(",", rule.ApplicableScopes ?? []),
            Recommendation = rule.RecommendationMessage,
            IsEnabled = rule.IsEnabled,
            DefaultIsEnabled = rule.DefaultIsEnabled,
            DefaultErrorLevel = rule.DefaultErrorLevel,
            ErrorLevel = rule.ErrorLevel,
            Parameters = rule.Parameters.Values.Select(p => new ConfigurationParameter
            {
                Key = p.Key,
                UserValue = p.Value,
                DefaultValue = p.DefaultValue,
                LocalizedName = p.LocalizedDisplayName,
                ConstraintRegex = p.ConstraintRegex
            }).ToList()
        });
        var counters = _ruleLoader.GetCounters().Select(counter => new ConfigurationEntry
        {
            IsRule = false,
            Id = counter.Id,
            Description = counter.Name,
            IsEnabled = counter.IsEnabled,
            DefaultIsEnabled = counter.DefaultIsEnabled
        });
        // Rules come first, then counters. The entries are copies of the current values, so later
        // edits to them change nothing until they are passed to UpdateRules.
        return Task.FromResult<IReadOnlyCollection<ConfigurationEntry>>(rules.Concat(counters).ToList());
    }

    public Task UpdateRules(IReadOnlyCollection<ConfigurationEntry> entries)
    {
        // ToDictionary throws if two rules share an id, so ids must be unique.
        var rules = _ruleLoader.GetRules().ToDictionary(r => r.Id);
        var counters = _ruleLoader.GetCounters().ToDictionary(c => c.Id);
        foreach (var entry in entries ?? [])
        {
            // Entries whose id is unknown, or whose kind flag does not match, are ignored without
            // error.
            if (entry.IsRule && rules.TryGetValue(entry.Id, out var rule))
            {
                rule.IsEnabled = entry.IsEnabled;
                // These changes stay in memory only; SaveRules writes them out, and a reload
                // overwrites everything here except DefaultErrorLevel.
                rule.DefaultErrorLevel = entry.DefaultErrorLevel;
                rule.ErrorLevel = entry.ResolvedErrorLevel;
                SetParameters(rule.Parameters, entry.Parameters?.Select(p => new ParameterEntry { Name = p.Key, Value = p.UserValue }));
            }
            else if (!entry.IsRule && counters.TryGetValue(entry.Id, out var counter))
            {
                counter.IsEnabled = entry.IsEnabled;
            }
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Writes the current configuration to the rules configuration file, when one is set.
    /// </summary>
    public Task SaveRules()
    {
        if (string.IsNullOrEmpty(_customRuleConfigFilePath))
        {
            return Task.CompletedTask;
        }

        // The whole file is rewritten from the current values. A null IsEnabled is written as
        // null, which a later reload reads back as the default.
        var config = new RuleConfig
        {
            Rules = _ruleLoader.GetRules().Select(r => new RuleEntry
            {
                RuleId = r.Id,
                IsEnabled = r.IsEnabled,
                ErrorLevel = r.ErrorLevel,
                Parameters = r.Parameters.Values.Select(p => new ParameterEntry { Name = p.Key, Value = p.Value }).ToList()
            }).ToList(),
            Counters = _ruleLoader.GetCounters().Select(c => new CounterEntry { CounterId = c.Id, IsEnabled = c.IsEnabled }).ToList()
        };
        File.WriteAllText(_customRuleConfigFilePath, JsonConvert.SerializeObject(config, Formatting.Indented));
        return Task.CompletedTask;
    }

    public Task<bool> NotifyConfigurationChanged()
    {
        // The reload runs synchronously, and the method returns true in every case.
        ReloadConfiguration();
        return Task.FromResult(true);
    }

    public Task CancelAll()
    {
        // An analysis holding the old token throws at its next cancellation check, before
        // Complete, so the callback gets no messages or completion for that run.
        _cancellation.Cancel();
        _cancellation = new CancellationTokenSource();
        return Task.CompletedTask;
    }

    public Task Shutdown() => CancelAll();

    /// <summary>
    /// The two flags choose the work: files inspects each workflow and its activities; project
    /// inspects the project and summary. Workflows are read in either case, because the project
    /// model lists them.
    /// </summary>
    public Task<bool> AnalyzeProject(ProjectWorkItem projectWorkItem) => Analyze(projectWorkItem, files: true, project: true);

    public Task<bool> AnalyzeFiles(ProjectWorkItem projectWorkItem) => Analyze(projectWorkItem, files: true, project: false);

    public Task<bool> AnalyzeProjectDefinition(ProjectWorkItem projectWorkItem) => Analyze(projectWorkItem, files: false, project: true);

    /// <summary>
    /// Loads and validates each workflow of the project; a file that does not load, and each error
    /// its validation finds, is reported.
    /// </summary>
    public async Task<bool> ValidateProject(ProjectWorkItem projectWorkItem)
    {
        var messages = new List<AnalyzerMessage>();
        foreach (var file in GetFiles(projectWorkItem))
        {
            // A relative file path is resolved against the project directory.
            var filePath = Path.GetFullPath(file.Path, projectWorkItem.Directory ?? string.Empty);
            AnalyzerMessage Create(string description, TraceLevel severity) => new()
            {
                Description = description,
                FilePath = filePath,
                WorkflowDisplayName = Path.GetFileName(file.Path),
                ErrorSeverity = severity
            };

            try
            {
                // Only a load result that is a DynamicActivity is validated; any other result adds
                // no message.
                if (System.Activities.XamlIntegration.ActivityXamlServices.Load(filePath) is System.Activities.DynamicActivity workflow)
                {
                    messages.AddRange(_lightValidationService.GetErrors(workflow, filePath, null).Select(error =>
                    {
                        var message = Create(error.Description, error.Severity);
                        message.ErrorCode = error.Code;
                        message.ActivityId = error.ErrorDetails?.ActivityId;
                        return message;
                    }));
                }
            }
            catch (Exception ex)
            {
                // A file that fails to load or validate becomes one Error message carrying the
                // exception text.
                messages.Add(Create(ex.Message, TraceLevel.Error));
            }
        }

        await Complete(projectWorkItem, messages);
        // Any message, warning included, makes the result false, unlike Analyze, which fails only
        // on Error severity.
        return messages.Count == 0;
    }

    private async Task<bool> Analyze(ProjectWorkItem projectWorkItem, bool files, bool project)
    {
        var token = _cancellation.Token;
        // Applicability is fixed when the run starts, so configuration changes during the run do
        // not affect it.
        var rules = _ruleLoader.GetRules().Where(IsApplicable).ToList();
        var summary = CreateProjectSummary(projectWorkItem);
        var workflows = new List<WorkflowModel>();
        var messages = new List<AnalyzerMessage>();
        foreach (var file in files || project ? GetFiles(projectWorkItem) : [])
        {
            token.ThrowIfCancellationRequested();
            try
            {
                // A workflow that cannot be read is traced and left out; it produces no message
                // and does not change the result.
                workflows.Add(WorkflowModelReader.Read(Path.GetFullPath(file.Path, projectWorkItem.Directory ?? string.Empty), summary));
            }
            catch (Exception ex)
            {
                ex.Trace(nameof(Analyze));
            }
        }

        if (project)
        {
            var projectModel = new ProjectModel
            {
                DisplayName = projectWorkItem.DisplayName,
                Project = summary,
                EntryPointName = summary.EntryPointName,
                EntryPoints = projectWorkItem.EntryPoints,
                Workflows = workflows,
                Dependencies = summary.PackageReferences
            };
            // Project-level objects are inspected with no workflow, so their messages carry no
            // file path or workflow name.
            Inspect(rules, [projectModel, summary], null, messages);
        }

        if (files)
        {
            foreach (var workflow in workflows)
            {
                token.ThrowIfCancellationRequested();
                // Each workflow is inspected together with every activity in its tree, parents
                // before their children.
                Inspect(rules, new IInspectionObject[] { workflow }.Concat(GetActivities(workflow.Root)), workflow, messages);
            }
        }

        await Complete(projectWorkItem, messages);
        return !messages.Any(m => m.ErrorSeverity == TraceLevel.Error);
    }

    private async Task Complete(ProjectWorkItem projectWorkItem, List<AnalyzerMessage> messages)
    {
        if (messages.Count > 0)
        {
            // Messages are sent only when there are any. The two completion calls follow on every
            // run, in this order.
            await _callback.SendMessages(messages.ToArray());
        }

        await _callback.JobCompleted(projectWorkItem);
        await _callback.WorkCompleted(!messages.Any(m => m.ErrorSeverity == TraceLevel.Error));
    }

    /// <summary>
    /// A rule applies when it is enabled, its level is not Off and one of its scopes is among the
    /// filters of the profile (a rule that names no scope is a development rule).
    /// </summary>
    private bool IsApplicable(Rule rule)
    {
        // An unset IsEnabled falls back to DefaultIsEnabled, and a level of Off excludes the rule
        // even when it is enabled.
        if (!(rule.IsEnabled ?? rule.DefaultIsEnabled) || rule.ErrorLevel == TraceLevel.Off)
        {
            return false;
        }

        // With filters ["DevelopmentRule"], a rule with no scopes applies, and one scoped only to
        // another name does not. Scopes are compared case-sensitively, and no filters lets every
        // enabled rule apply.
        var scopes = rule.ApplicableScopes is { Count: > 0 } ? rule.ApplicableScopes : [nameof(RuleScopes.DevelopmentRule)];
        return _ruleFilters.Count == 0 || scopes.Intersect(_ruleFilters).Any();
    }

    private static IEnumerable<WorkItem> GetFiles(ProjectWorkItem projectWorkItem) =>
        (projectWorkItem.Files ?? []).Where(f => !IsSkipped(projectWorkItem, f.Path));

    private static bool IsSkipped(ProjectWorkItem projectWorkItem, string path)
    {
        // The ignore and skip lists are compared by exact string against the path relative to the
        // project directory: with directory C:\P, C:\P\Main.xaml is looked up as Main.xaml.
        var relative = Path.GetRelativePath(projectWorkItem.Directory ?? string.Empty, path);
        return projectWorkItem.IgnoredFiles?.Contains(relative) == true || projectWorkItem.SkippedFiles?.Contains(relative) == true;
    }

    private static ProjectSummaryModel CreateProjectSummary(ProjectWorkItem projectWorkItem) => new()
    {
        DisplayName = projectWorkItem.DisplayName,
        Directory = projectWorkItem.Directory,
        ProjectFilePath = projectWorkItem.Path,
        EntryPointName = projectWorkItem.EntryPoint == null ? null : Path.GetRelativePath(projectWorkItem.Directory ?? string.Empty, projectWorkItem.EntryPoint),
        EntryPoints = projectWorkItem.EntryPoints?.Select(e => Path.GetRelativePath(projectWorkItem.Directory ?? string.Empty, e)).ToList() ?? [],
        ExpressionLanguage = projectWorkItem.ExpressionLanguage,
        ProjectOutputType = projectWorkItem.ProjectOutputType,
        ProjectProfileType = projectWorkItem.ProjectProfileType,
        AutomationHubIdeaUrl = projectWorkItem.AutomationHubIdeaUrl,
        SupportsPersistence = projectWorkItem.SupportsPersistence,
        Templates = projectWorkItem.Templates?.ToList() ?? [],
        Tags = projectWorkItem.Tags?.Select(t => t.ToString()).ToList() ?? [],
        PackageReferences = projectWorkItem.PackageReferences?.Select(p => new PackageReferenceModel
        {
            Name = p.Name,
            Version = p.Version,
            Assemblies = p.Assemblies?.ToList() ?? []
        }).ToList() ?? []
    };

    /// <summary>
    /// Walks the tree in pre-order, parent first, and a null root yields nothing.
    /// </summary>
    private static IEnumerable<IInspectionObject> GetActivities(IActivityModel activity) =>
        activity == null
            ? []
            : new IInspectionObject[] { activity }.Concat(activity.Children.SelectMany(GetActivities));

    private static void Inspect(IEnumerable<Rule> rules, IEnumerable<IInspectionObject> objects, WorkflowModel workflow, List<AnalyzerMessage> messages)
    {
        var targets = objects.ToList();
        foreach (var rule in rules)
        {
            // The first generic argument of the rule's runtime type decides its targets: a
            // Rule<IActivityModel> sees only objects implementing IActivityModel. Non-generic
            // rules are skipped.
            var inspectedType = rule.GetType().GetGenericArguments().FirstOrDefault();
            if (inspectedType == null)
            {
                continue;
            }

            foreach (var target in targets.Where(inspectedType.IsInstanceOfType))
            {
                InspectionResult result;
                try
                {
                    // Reflection wraps the rule's exception, so the inner one is traced. Only this
                    // rule and target pair is skipped, and the remaining targets and rules still
                    // run.
                    result = (InspectionResult)rule.GetType().GetMethod(nameof(Rule<IInspectionObject>.Inspect))!.Invoke(rule, [target]);
                }
                catch (Exception ex)
                {
                    (ex.InnerException ?? ex).Trace($"{rule.Id} {target.DisplayName}");
                    continue;
                }

                // A result without errors adds nothing, even if it carries messages.
                if (result?.HasErrors == true)
                {
                    messages.AddRange(ToMessages(rule, result, target, workflow));
                }
            }
        }
    }

    private static IEnumerable<AnalyzerMessage> ToMessages(Rule rule, InspectionResult result, IInspectionObject target, WorkflowModel workflow)
    {
        // Null unless the target is an activity, in which case messages point at that activity by
        // default.
        var activity = target as IActivityModel;
        AnalyzerMessage Create(string text) => new()
        {
            ErrorCode = rule.Id,
            RuleName = rule.Name,
            Description = text,
            FilePath = workflow?.FilePath,
            WorkflowDisplayName = workflow?.DisplayName,
            ActivityId = activity == null ? null : new CompositeActivityId { Id = activity.Id },
            ActivityDisplayName = activity?.DisplayName,
            ErrorSeverity = result.ErrorLevel,
            Recommendation = result.RecommendationMessage
        };

        // Plain texts come first, then inspection messages; each one becomes a message with the
        // result's level and recommendation.
        foreach (var text in result.Messages ?? [])
        {
            yield return Create(text);
        }

        foreach (var inspectionMessage in result.InspectionMessages ?? [])
        {
            var message = Create(inspectionMessage.Message);
            // Each message kind overrides the target's defaults only with the values it supplies,
            // and attaches its source member or dependency as the item.
            switch (inspectionMessage)
            {
                case ActivityMessage activityMessage:
                    if (activityMessage.ActivityId != null)
                    {
                        message.ActivityId = new CompositeActivityId { Id = activityMessage.ActivityId };
                    }
                    message.ActivityDisplayName = activityMessage.ActivityDisplayName ?? message.ActivityDisplayName;
                    message.Item = ToItem(activityMessage.SourceMember);
                    break;
                case WorkflowMessage workflowMessage:
                    message.WorkflowDisplayName = workflowMessage.DisplayName ?? message.WorkflowDisplayName;
                    message.Item = ToItem(workflowMessage.SourceMember);
                    break;
                case ProjectMessage projectMessage:
                    message.Item = ToItem(projectMessage.Dependency);
                    break;
            }

            yield return message;
        }
    }

    /// <summary>
    /// The first matching case wins, so an object implementing several of these interfaces gets the
    /// earliest type listed. An object of any other kind gets only a name.
    /// </summary>
    private static AnalyzerItem ToItem(IInspectionObject member) => member switch
    {
        null => null,
        IArgumentModel => new AnalyzerItem { Name = member.DisplayName, Type = AnalyzerItemType.Argument },
        IVariableModel => new AnalyzerItem { Name = member.DisplayName, Type = AnalyzerItemType.Variable },
        IDependency => new AnalyzerItem { Name = member.DisplayName, Type = AnalyzerItemType.Dependency },
        IPropertyModel => new AnalyzerItem { Name = member.DisplayName, Type = AnalyzerItemType.Property },
        IActivityModel => new AnalyzerItem { Name = member.DisplayName, Type = AnalyzerItemType.Activity },
        _ => new AnalyzerItem { Name = member.DisplayName }
    };
}
