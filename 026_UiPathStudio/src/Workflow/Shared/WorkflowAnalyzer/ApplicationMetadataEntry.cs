/*
 * Application metadata built from one UseApplicationMessage: type and version, plus executable
 * path, URL and arguments. Each of those three is wrapped in an ApplicationMetadataValue only when
 * the message provides it, otherwise it stays null.
 */
using System;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Contracts.Metadata;

namespace UiPath.Studio.Workflow.Shared.WorkflowAnalyzer
{
    [Serializable]
    public sealed class ApplicationMetadataEntry : IMetadataEntry
    {
        public string ApplicationType { get; set; }

        public ApplicationMetadataValue ExecutablePath { get; set; }

        public ApplicationMetadataValue Url { get; set; }

        public ApplicationMetadataValue Arguments { get; set; }

        public string Version { get; set; }

        public ApplicationMetadataEntry(UseApplicationMessage message)
        {
            ApplicationType = message.ApplicationType;

            if (message.ExecutablePath != null)
            {
                ExecutablePath = new ApplicationMetadataValue(message.ExecutablePath);
            }

            if (message.Url != null)
            {
                Url = new ApplicationMetadataValue(message.Url);
            }

            if (message.Arguments != null)
            {
                Arguments = new ApplicationMetadataValue(message.Arguments);
            }

            Version = message.Version;
        }

        /// <summary>
        /// Leaves every property null; GetCloneWithoutPII fills only the fields it copies.
        /// </summary>
        public ApplicationMetadataEntry()
        {
        }

        /// <summary>
        /// The copy keeps the type, the version and a fresh ExecutablePath value, but leaves Url
        /// and Arguments null. AnalyzerResultsPacker sends these copies as telemetry.
        /// </summary>
        public ApplicationMetadataEntry GetCloneWithoutPII()
        {
            return new ApplicationMetadataEntry
            {
                ApplicationType = ApplicationType,
                ExecutablePath = ExecutablePath?.Clone(),
                Version = Version
            };
        }
    }
}
