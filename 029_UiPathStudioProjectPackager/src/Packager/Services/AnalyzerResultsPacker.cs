/*
 * Collects the enabled analyzer rules, attaches each reported error's description to the rule with
 * the same id, and writes the whole set as indented JSON to "project_analysis_results.json" in a
 * ".analysis" folder under the project directory. The project directory and the rule set are
 * shared state, so the expected order is SetProjectDirectory, then AddEnabledRules, then any
 * AddError calls, then Setup to write the file. Cleanup deletes that folder and resets both pieces
 * of state for the next run.
 */
#nullable enable
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Text;
using UiPath.Analyzer.Shared;
using UiPath.Shared;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.ProjectPackager.Packager.Services
{
    public class AnalyzerResultsPacker: IAnalyzerResultsPacker
    {
        private string? _projectDirectory;
        private readonly IFileSystem _fileSystem;
        /// <summary>
        /// JsonFileRuleEntry overrides no equality members, so this set tells entries apart by
        /// reference rather than by rule id.
        /// </summary>
        private readonly HashSet<JsonFileRuleEntry> _analysisRules;

        public AnalyzerResultsPacker(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
            _analysisRules = new HashSet<JsonFileRuleEntry>();
        }

        public void SetProjectDirectory(string projectDirectory)
        {
            _projectDirectory = projectDirectory;
        }

        public void AddEnabledRules(IReadOnlyCollection<ConfigurationEntry> rules)
        {
            foreach (var rule in rules)
            {
                // A rule with no explicit setting falls back to its default; for example,
                // IsEnabled null with DefaultIsEnabled true is packed, and IsEnabled false is
                // skipped whatever the default.
                if (rule.IsEnabled ?? rule.DefaultIsEnabled)
                {
                    _analysisRules.Add(
                        new JsonFileRuleEntry
                        {
                            RuleId = rule.Id,
                            RuleName = rule.Description,
                            Parameters = rule.Parameters
                        }
                    );
                }
            }
        }

        public void AddError(ErrorSource errorSource)
        {
            // The match on the error code is an ordinal, case-sensitive string comparison.
            var rule = _analysisRules.FirstOrDefault(a => a.RuleId.Equals(errorSource.Code));
            // An error whose code matches no enabled rule is dropped without notice.
            rule?.ErrorsDescription.Add(errorSource.Description);
        }

        public void Setup()
        {
            PackRules();
        }
        
        public void Cleanup()
        {
            try
            {
                // With no project directory set there is nothing to delete, but the rules are
                // still cleared.
                if (!string.IsNullOrEmpty(_projectDirectory))
                {
                    string analysisDir = System.IO.Path.Combine(_projectDirectory, ".analysis");
                    if(_fileSystem.Directory.Exists(analysisDir))
                        _fileSystem.Directory.Delete(analysisDir,true);
                }
                _projectDirectory = string.Empty;
                _analysisRules.Clear();
            }
            catch (Exception exception)
            {
                exception.Trace();
            }
        }

        private void PackRules()
        {
            // With no project directory set, Setup writes nothing.
            if (!string.IsNullOrEmpty(_projectDirectory))
            {
                var analysisDir =
                    _fileSystem.Path.Combine(_projectDirectory, ".analysis");
                _fileSystem.Directory.CreateDirectory(analysisDir);
                var analysisFile = _fileSystem.Path.Combine(analysisDir, "project_analysis_results.json");
                var fileContent =
                    JsonConvert.SerializeObject(_analysisRules, Formatting.Indented);
                // Any file left by an earlier run is overwritten.
                _fileSystem.File.WriteAllText(analysisFile, fileContent, Encoding.UTF8);
            }
        }

        #nullable restore
    }

    internal class JsonFileRuleEntry
    {
        public string RuleId { get; set; }

        public string RuleName { get; set; }

        public List<ConfigurationParameter> Parameters { get; set; }

        /// <summary>
        /// Starts empty so that AddError can append without a null check.
        /// </summary>
        public List<string> ErrorsDescription { get; set; } = new List<string>();
    }
}
