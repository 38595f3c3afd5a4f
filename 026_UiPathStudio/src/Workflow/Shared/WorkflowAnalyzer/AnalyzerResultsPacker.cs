/*
 * Collects workflow analyzer results for one project and writes them as JSON through an
 * IFileSystem. Callers first set the project directory and register rules with AddEnabledRules.
 * Each reported error is then attached by AddError to the registered rule with the same id.
 * AddMetadata gathers application metadata entries. ExportRuleResults and ExportMetadata write the
 * files, and metadata export also fills a telemetry operation when a provider was given. Cleanup
 * resets all state and can delete the default output files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using UiPath.Analyzer.Shared;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.Analytics.Contracts;
using UiPath.Studio.Analytics.Helpers;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analytics.Operations;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Metadata;
using UiPath.Studio.ProjectPackager.Packager.Services;


namespace UiPath.Studio.Workflow.Shared.WorkflowAnalyzer
{
    public sealed class AnalyzerResultsPacker : IAnalyzerResultsPacker, IAnalyzerResultsPackerOperations
    {
        /// <summary>
        /// Written as the Version field of the metadata file.
        /// </summary>
        internal const string MetadataFileVersion = "1.0";
        private string _projectDirectory;
        private readonly IFileSystem _fileSystem;

        private readonly ITelemetryProviderExtended _telemetryProvider;

        /// <summary>
        /// JsonFileRuleEntry has no equality override, so adding the same rule id twice keeps two
        /// entries. AddError then fills only the one FirstOrDefault finds.
        /// </summary>
        private readonly HashSet<JsonFileRuleEntry> _analysisRules;
        /// <summary>
        /// ApplicationMetadataEntry has no equality override either, so identical entries from
        /// separate messages are all kept.
        /// </summary>
        private readonly HashSet<IMetadataEntry> _metadata;

        private bool _isAppTrackingEnabled;

        /// <summary>
        /// A null telemetry provider disables telemetry; SendApplicationTrackingTelemetry then
        /// returns early.
        /// </summary>
        public AnalyzerResultsPacker(IFileSystem fileSystem, ITelemetryProviderExtended telemetryProvider = null)
        {
            _fileSystem = fileSystem;
            _telemetryProvider = telemetryProvider;

            _analysisRules = new HashSet<JsonFileRuleEntry>();
            _metadata = new HashSet<IMetadataEntry>();
        }

        public void SetProjectDirectory(string projectDirectory)
        {
            _projectDirectory = projectDirectory;
        }

        public void AddEnabledRules(IReadOnlyCollection<ConfigurationEntry> rules)
        {
            foreach (var rule in rules)
            {
                // A null IsEnabled falls back to DefaultIsEnabled. A null ErrorLevel is stored as
                // an empty severity, which the first matching error fills in later.
                if (rule.IsEnabled ?? rule.DefaultIsEnabled)
                {
                    _analysisRules.Add(new JsonFileRuleEntry()
                    {
                        RuleId = rule.Id, RuleName = rule.Description, Parameters = rule.Parameters, Severity = rule.ErrorLevel?.ToString() ?? string.Empty
                    });
                }
            }
        }

        public void EnableMetadataCollection()
        {
            // Only the telemetry reads this flag. AddMetadata collects entries and ExportMetadata
            // writes them whether or not it is set.
            _isAppTrackingEnabled = true;
            _metadata.Clear();
        }

        public void AddError(ErrorSource errorSource)
        {
            // The id match is an ordinal, case-sensitive comparison. Errors whose code matches no
            // enabled rule are dropped.
            var analysisRule = _analysisRules.FirstOrDefault(a => a.RuleId.Equals(errorSource.Code));

            if (analysisRule != null)
            {
                if (analysisRule.Severity.IsNullOrEmpty())
                {
                    // Only the first matching error sets the severity; later errors do not change
                    // it.
                    analysisRule.Severity = errorSource.Severity.ToString();
                }
                // With project directory "C:\Proj" and file "C:\Proj\Main.xaml", this yields
                // "Main.xaml". The +1 skips the separator after the directory.
                var filePath = (errorSource?.File?.Contains(_projectDirectory) ?? false)
                    ? errorSource?.File?.Substring(_projectDirectory.Length + 1)
                    : errorSource?.File;
                // When the error details have the caption "Result", their content is used;
                // otherwise the error's description is used.
                var ruleErrorDetails = errorSource?.ErrorDetails?.ContentCaption == "Result"
                    ? errorSource?.ErrorDetails?.Content
                    : errorSource?.Description;

                // Produces "Main.xaml: message", or just the message when there is no file.
                analysisRule.ErrorsDescription.Add((filePath.IsNullOrEmpty() ? string.Empty : (filePath + ": ")) + ruleErrorDetails);
            }
        }

        public void AddMetadata(MetadataSource metadataSource)
        {
            // Metadata of any other type is ignored.
            if (metadataSource.MetadataType == AnalyzerMetadataType.Application)
            {
                _metadata.Add(metadataSource.Metadata);
            }
        }

        public void ExportRuleResults(string exportFileName = null)
        {
            PackRules(exportFileName);
        }

        public void ExportMetadata(string exportPath = null)
        {
            PackMetadata(exportPath);
        }

        public void Cleanup(bool deleteAnalysisDirectory = false)
        {
            try
            {
                // Deletion only targets the default outputs. A named export under .local/.analysis
                // is left in place.
                if (!string.IsNullOrEmpty(_projectDirectory) & deleteAnalysisDirectory)
                {
                    var analysisDirectory = Path.Combine(_projectDirectory, ".analysis");
                    if (_fileSystem.Directory.Exists(analysisDirectory))
                    {
                        _fileSystem.Directory.Delete(analysisDirectory, recursive: true);
                    }
                    var applicationsMetadataFile = _fileSystem.Path.Combine(_projectDirectory, "applicationsMetadata.json");
                    if (_fileSystem.File.Exists(applicationsMetadataFile))
                    {
                        _fileSystem.File.Delete(applicationsMetadataFile);
                    }
                }
                // This reset sits inside the same try block, so a failed delete skips it and the
                // old rules and metadata remain.
                _projectDirectory = string.Empty;
                _analysisRules.Clear();
                _metadata.Clear();
                _isAppTrackingEnabled = false;
            }
            catch (Exception e)
            {
                // Exceptions are traced and swallowed; Cleanup never throws to the caller.
                e.Trace();
            }
        }

        private void PackRules(string exportFileName = null)
        {
            // Nothing is written without a project directory or any enabled rule. Rules that got
            // no errors are still written, with an empty ErrorsDescription.
            if (!string.IsNullOrEmpty(_projectDirectory) && _analysisRules.Any())
            {
                // With no name, output goes to <project>/.analysis/project_analysis_results.json.
                // With a name, it goes to <project>/.local/.analysis/<name>.
                var analysisFolder = exportFileName.IsNullOrEmpty()
                    ? _fileSystem.Path.Combine(_projectDirectory, ".analysis")
                    : _fileSystem.Path.Combine(_projectDirectory, ".local", ".analysis");

                _fileSystem.Directory.CreateDirectory(analysisFolder);
                var filePath = exportFileName.IsNullOrEmpty()
                    ? _fileSystem.Path.Combine(analysisFolder, "project_analysis_results.json")
                    : _fileSystem.Path.Combine(analysisFolder, exportFileName);

                // The rule set is serialized as an indented JSON array, replacing any existing
                // file.
                _fileSystem.File.WriteAllText(filePath, JsonConvert.SerializeObject(_analysisRules, Formatting.Indented), Encoding.UTF8);
            }
        }

        private void PackMetadata(string exportPath)
        {
            // Only null stops the export. After Cleanup the directory is an empty string, so the
            // default path becomes the relative "applicationsMetadata.json".
            if (exportPath == null && _projectDirectory == null)
            {
                return;
            }
            var exportFilePath = exportPath ?? _fileSystem.Path.Combine(_projectDirectory, "applicationsMetadata.json");

            // Telemetry is sent before the emptiness check, so it is reported even when no file is
            // written.
            SendApplicationTrackingTelemetry();

            // With no entries, nothing is written and any earlier file stays as it was.
            if (_metadata.Any())
            {
                var metadata = new MetadataFileModel()
                {
                    Version = MetadataFileVersion, Metadata = _metadata
                };
                _fileSystem.File.WriteAllText(exportFilePath, JsonConvert.SerializeObject(metadata, Formatting.Indented), Encoding.UTF8);
            }
        }

        private void SendApplicationTrackingTelemetry()
        {
            using var scope = _telemetryProvider?.CreateTelemetryOperationScope<ApplicationTrackingOperation>(nameof(ApplicationTrackingOperation));
            if (scope == null)
            {
                return;
            }
            scope.TelemetryOperation.IsTrackingEnabled = _isAppTrackingEnabled;
            // When tracking is off, the count is 0 and the list is empty, whatever was collected.
            scope.TelemetryOperation.ApplicationCount = _isAppTrackingEnabled ? _metadata.Count : 0;
            scope.TelemetryOperation.UsedApplications = _isAppTrackingEnabled ? GetMetadataWithoutPII() : Array.Empty<IMetadataEntry>();
        }


        private IReadOnlyCollection<IMetadataEntry> GetMetadataWithoutPII()
        {
            // OfType drops entries of any other IMetadataEntry type, so this list can be shorter
            // than ApplicationCount.
            return _metadata.OfType<ApplicationMetadataEntry>()
                .Select(e => e.GetCloneWithoutPII())
                .ToList();
        }
    }
}
