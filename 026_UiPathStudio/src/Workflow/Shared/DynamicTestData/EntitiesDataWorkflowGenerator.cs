/*
 * Builds a dynamic test data setup workflow from an entity data variation file. It first checks
 * that the required entities package is installed, which throws before any file is read. It then
 * picks template text by the project's target framework and expression language and loads a JSON
 * variation model from the project. It replaces the placeholder tokens in that text with the
 * model's entity name and filters and writes the result to the setup path. A missing or unreadable
 * model, an empty template or a failed write gives false; only the dependency check throws.
 */
using System;
using System.IO.Abstractions;
using Newtonsoft.Json;
using UiPath.Project;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.Contracts;
using UiPath.Studio.Shared;
using UiPath.Studio.Shared.Extensions;
using UiPath.Studio.Workflow.Shared.DataVariation;
using UiPath.Studio.Workflow.Shared.DataVariation.Models;
using UiPath.Studio.Workflow.Shared.DataVariation.Workflow;
using UiPath.Studio.Workflow.Shared.LocalizationResources;

namespace UiPath.Studio.Workflow.Shared.DynamicTestData
{
    public sealed class EntitiesDataWorkflowGenerator : IEntitiesDataWorkflowGenerator
    {
        private readonly IFileSystem _fileSystem;

        /// <summary>
        /// Placeholder tokens that GenerateDataWorkflow swaps out of the template text; the
        /// templates must contain exactly these strings for the replacements to take effect.
        /// </summary>
        private const string SetupClassNameIdentifier = "SETUP_CLASS_NAME";
        private const string SetupEntityNameIdentifier = "SETUP_ENTITY_NAME";
        private const string SetupFilterIdentifier = "SETUP_FILTER";
        private const string SetupArgumentIdentifier = "SETUP_ARGUMENT_IDENTIFIER";

        public EntitiesDataWorkflowGenerator(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        /// <summary>
        /// Returns true only when the filled template was written to setupFilePath; the variation
        /// path is resolved against the project directory.
        /// </summary>
        public bool GenerateDataWorkflow(string setupFilePath, string variationFileRelativePath, IWorkflowProject project)
        {
            // Runs first so a missing package surfaces as a RecoverableException to the caller
            // instead of a silent false.
            CheckInstalledRequiredDependencies(project);
            var workflowContent = GetWorkflowContent(project);
            var model = GetEntitiesVariationModel(
                variationFileRelativePath.MakeAbsolute(project.ProjectDirectory));
            // A null model means the variation file was absent or failed to read or deserialize,
            // and those errors were already traced.
            if (model == null) return false;
            // For entity "Invoice", SETUP_CLASS_NAME becomes "SetupInvoice" and SETUP_ENTITY_NAME
            // becomes "Invoice". The argument token gets the camel-cased valid class name. A null
            // Filters value makes string.Replace remove the SETUP_FILTER token.
            workflowContent = workflowContent
                .Replace(SetupClassNameIdentifier, "Setup" + model.EntityName) // avoid generating identical workflow names
                .Replace(SetupEntityNameIdentifier, model.EntityName)
                .Replace(SetupFilterIdentifier, model.Filters)
                .Replace(SetupArgumentIdentifier, model.EntityName.ToValidClassName('_').ToCamelCase());

            // Replacing tokens in an empty template yields an empty string, so this catches a
            // framework with no template.
            if (workflowContent.IsNullOrWhiteSpace())
            {
                return false;
            }

            // Directory and write failures are traced and reported as false rather than
            // propagated.
            try
            {
                EnsureOutputDirectoryExists(setupFilePath);
                _fileSystem.File.WriteAllText(setupFilePath, workflowContent);
                return true;
            }
            catch (Exception exception)
            {
                exception.Trace();
            }

            return false;
        }

        /// <summary>
        /// An unmatched TargetFramework value leaves the content empty, which the caller treats as
        /// failure.
        /// </summary>
        private static string GetWorkflowContent(IWorkflowProject project)
        {
            var setupFileContent = string.Empty;

            switch (project.TargetFramework)
            {
                case TargetFramework.Legacy:
                    setupFileContent = project.ExpressionLanguage == ExpressionLanguage.CSharp
                        ? EntitiesTemplates.Legacy_CSharp_DynamicTestData
                        : EntitiesTemplates.Legacy_VisualBasic_DynamicTestData;
                    break;
                case TargetFramework.Windows:
                    setupFileContent = project.ExpressionLanguage == ExpressionLanguage.CSharp
                        ? EntitiesTemplates.Windows_CSharp_DynamicTestData
                        : EntitiesTemplates.Windows_VisualBasic_DynamicTestData;
                    break;
                case TargetFramework.Portable:
                    setupFileContent = project.ExpressionLanguage == ExpressionLanguage.CSharp
                        ? EntitiesTemplates.Portable_CSharp_DynamicTestData
                        : EntitiesTemplates.Portable_VisualBasic_DynamicTestData;
                    break;
            }

            // Whitespace-only template text is normalised to empty so one emptiness check suffices
            // downstream.
            return setupFileContent.IsNullOrWhiteSpace() ? string.Empty : setupFileContent;
        }

        private void EnsureOutputDirectoryExists(string filePath)
        {
            var directoryPath = _fileSystem.Path.GetDirectoryName(filePath);
            if (!_fileSystem.Directory.Exists(directoryPath))
            {
                _fileSystem.Directory.CreateDirectory(directoryPath);
            }
        }

        /// <summary>
        /// Returns null when the file does not exist or reading or deserializing throws;
        /// TypeNameHandling.None is passed so JSON type metadata does not select the created types.
        /// </summary>
        private EntitiesVariationModel GetEntitiesVariationModel(string dataVariationFilePath)
        {
            if (_fileSystem.File.Exists(dataVariationFilePath))
            {
                try
                {
                    return _fileSystem.File.ReadAllText(dataVariationFilePath)
                        .DeserializeObject<EntitiesVariationModel>(TypeNameHandling.None);
                }
                catch (Exception exception)
                {
                    exception.Trace();
                }
            }

            return null;
        }

        /// <summary>
        /// The error message is formatted with the required package's id and minimum version.
        /// </summary>
        private static void CheckInstalledRequiredDependencies(IWorkflowProject project)
        {
            if (!DataVariationSharedConstants.MinimumRequirementPackageEntities.AreDynamicTestDataDependenciesInstalled(project))
            {
                throw new RecoverableException(string.Format(strings.ErrorPublishOrRunEntity_DataVariation, DataVariationSharedConstants.MinimumRequirementPackageEntities.Id, DataVariationSharedConstants.MinimumRequirementPackageEntities.Version));
            }
        }
    }
}
