/*
 * Picks and builds a rules config session from an input file. With no file it returns an empty
 * session. For AutomationOps or Studio files it resolves a converter named after the type and
 * converts the file text. It then either writes the embedded rules to a temp file, returning a
 * session that deletes that file on dispose, or points at a referenced file. Any other type, or a
 * conversion that yields neither result, uses the input file as-is. In every case except the empty
 * session, the governance config is read as well and set on the session for callers.
 */
using System;
using System.Diagnostics;
using System.IO.Abstractions;
using UiPath.Analyzer.Shared.Governance.Models;
using UiPath.Shared;
using UiPath.Studio.Contracts;
using UiPath.Workflow.StandaloneAnalyzer.Interfaces;

namespace UiPath.Workflow.StandaloneAnalyzer
{
    internal sealed class RulesConfigSessionFactory : IRulesConfigSessionFactory
    {
        private readonly IFileSystem _fileSystem;
        private readonly IServiceResolver _serviceResolver;

        public RulesConfigSessionFactory(IFileSystem fileSystem, IServiceResolver serviceResolver)
        {
            _fileSystem = fileSystem;
            _serviceResolver = serviceResolver;
        }

        public RulesConfigSession Create(string inputFile, RulesConfigFileType type, string defaultTraceLevel)
        {
            if (inputFile.IsNullOrEmpty())
            {
                return new NoRulesConfigAvailable() { DefaultTraceLevel = defaultTraceLevel };
            }

            if (type is RulesConfigFileType.AutomationOps or RulesConfigFileType.Studio)
            {
                // The parse is case-sensitive: "Warning" parses, but "warning" fails and falls
                // back to Verbose.
                var parsed = Enum.TryParse<TraceLevel>(defaultTraceLevel, ignoreCase: false, out var result);
                var defaultTrace = parsed ? result : TraceLevel.Verbose;
                // The name must match the key used at registration, which is the enum member's
                // text.
                var converter = _serviceResolver.ResolveNamed<IRulesConfigConverter>(type.ToString());
                var governanceConfig = converter?.GetGovernanceAnalyzerConfig(_fileSystem.File.ReadAllText(inputFile), defaultTrace);
                
                // Null when no converter is registered under that name, or when the converter
                // itself returned null.
                if (governanceConfig == null)
                {
                    return new NoRulesConfigAvailable() { DefaultTraceLevel = defaultTraceLevel };
                }
                
                var governanceRulesConfigFromFile = governanceConfig.HasReferencedRulesConfigFile
                    ? GetGovernanceRulesConfigFromFile(governanceConfig.ReferencedRulesConfigFile)
                    : governanceConfig.EmbeddedRulesConfig;
                var conversionResult = GovernanceRulesConfigConverter.GovernanceConfigToResult(governanceConfig, defaultTrace);
                var config = conversionResult?.Config;
                if (config != null)
                {
                    // Uses a random file name in the temp directory; the
                    // TemporaryRulesConfigSession returned below owns the file and deletes it when
                    // disposed.
                    var tempRulesConfigFilePath = _fileSystem.Path.Combine(_fileSystem.Path.GetTempPath(), _fileSystem.Path.GetRandomFileName());
                    _fileSystem.File.WriteAllText(tempRulesConfigFilePath, Newtonsoft.Json.JsonConvert.SerializeObject(config, Newtonsoft.Json.Formatting.Indented));
                    return new TemporaryRulesConfigSession(tempRulesConfigFilePath, _fileSystem) { GovernanceRulesConfig = governanceRulesConfigFromFile };
                }

                var rulesConfigFilePath = conversionResult?.RuleConfigPath;
                if (rulesConfigFilePath != null)
                {
                    return new PersistentRulesConfigSession(rulesConfigFilePath) { GovernanceRulesConfig = governanceRulesConfigFromFile };
                }
            }
            
            // Also reached for AutomationOps or Studio input whose conversion result has neither
            // Config nor RuleConfigPath.
            return new PersistentRulesConfigSession(inputFile) { GovernanceRulesConfig = GetGovernanceRulesConfigFromFile(inputFile) };
        }

        /// <summary>
        /// Returns null instead of throwing when the file can't be read or isn't valid JSON, after
        /// tracing the exception as a warning.
        /// </summary>
        public GovernanceRulesConfig GetGovernanceRulesConfigFromFile(string filePath)
        {
            try
            {
                var data = _fileSystem.File.ReadAllText(filePath);
                return Newtonsoft.Json.JsonConvert.DeserializeObject<GovernanceRulesConfig>(data);
            }
            catch (Exception ex)
            {
                Trace.TraceWarning(ex.ToString());
            }

            return null;
        }
    }
}
