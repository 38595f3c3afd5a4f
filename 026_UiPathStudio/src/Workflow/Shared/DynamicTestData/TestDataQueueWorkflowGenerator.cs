/*
 * Writes a setup workflow that loads data from a test data queue. It first requires a minimum
 * testing activities version and throws a RecoverableException if that version is not installed.
 * It then picks a workflow template for the project's target framework and expression language,
 * reads the variation file as JSON, puts the queue name, folder, filters and item status in place
 * of placeholder tokens, and writes the result to disk. It returns false when the variation file
 * is missing or cannot be read, when no template matches, or when writing fails.
 */
using Newtonsoft.Json;
using System;
using System.IO.Abstractions;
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
    public sealed class TestDataQueueWorkflowGenerator : ITestDataQueueWorkflowGenerator
    {
        private readonly IFileSystem _fileSystem;
        /// <summary>
        /// Placeholder tokens in the templates; each one is replaced with a value taken from the
        /// variation model.
        /// </summary>
        private const string SetupClassNameIdentifier = "SETUP_CLASS_NAME";
        private const string SetupTestDataQueueNameIdentifier = "SETUP_TESTDATAQUEUE_NAME";
        private const string FolderPathIdentifier = "SETUP_FOLDERPATH";
        private const string SetupArgumentIdentifier = "SETUP_ARGUMENT_IDENTIFIER";
        private const string SetupArgumentFiltersSkip = "SETUP_TESTDATAQUEUE_FILTERS_SKIP";
        private const string SetupArgumentFiltersTop = "SETUP_TESTDATAQUEUE_FILTERS_TOP";
        private const string SetupQueueItemsStatus = "SETUP_QUEUE_ITEMS_STATUS";

        public TestDataQueueWorkflowGenerator(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        public bool GenerateDataWorkflow(string setupFilePath, string variationFileRelativePath, IWorkflowProject project)
        {
            // Runs before any file is read, so a missing dependency throws instead of returning
            // false.
            CheckInstalledRequiredDependencies(project);

            var workflowContent = GetWorkflowContent(project);
            // The variation path is relative to the project, so it is resolved against the project
            // directory before reading.
            var variationModel = GetTestDataQueueVariationModel(PathExtensions.MakeAbsolute(variationFileRelativePath, project.ProjectDirectory));

            if (variationModel is null)
            {
                return false;
            }

            // The filters are a JSON query string; when they cannot be parsed, a default
            // QueryRequest supplies the skip and top values.
            var queryRequest = TryGetQueryRequest(variationModel.Filters);

            // A queue named "Orders" gives the class name "SetupOrders"; skip and top come from
            // the query's Start and Limit, and the status token gets the description of the status
            // value.
            workflowContent = workflowContent
                .Replace(SetupClassNameIdentifier, $"Setup{variationModel.TestDataQueueName}")
                .Replace(SetupTestDataQueueNameIdentifier, variationModel.TestDataQueueName)
                .Replace(SetupArgumentIdentifier, variationModel.TestDataQueueName.ToValidClassName('_').ToCamelCase())
                .Replace(SetupArgumentFiltersSkip, queryRequest.Start.ToString())
                .Replace(SetupArgumentFiltersTop, queryRequest.Limit.ToString())
                .Replace(FolderPathIdentifier, variationModel.FolderPath)
                .Replace(SetupQueueItemsStatus, variationModel.QueueItemsStatus.GetDescription());

            // An unknown target framework yields an empty template, and replacing tokens in it
            // leaves it empty, so this returns false without writing.
            if (workflowContent.IsNullOrWhiteSpace())
            {
                return false;
            }

            // Directory and write errors are traced and reported as false rather than thrown.
            try
            {
                EnsureOutputDirectoryExists(setupFilePath);
                _fileSystem.File.WriteAllText(setupFilePath, workflowContent);
                return true;
            }
            catch (Exception ex)
            {
                ex.Trace();
            }

            return false;
        }

        private static string GetWorkflowContent(IWorkflowProject project)
        {
            var content = string.Empty;
            // Each of the three frameworks has a C# and a Visual Basic template, and any other
            // expression language falls to the Visual Basic one; a framework not listed leaves the
            // content empty.
            switch (project.TargetFramework)
            {
                case TargetFramework.Legacy:
                    content = project.ExpressionLanguage == ExpressionLanguage.CSharp
                        ? TestDataQueueTemplates.Legacy_CSharp_DynamicTestData
                        : TestDataQueueTemplates.Legacy_VisualBasic_DynamicTestData;
                    break;

                case TargetFramework.Windows:
                    content = project.ExpressionLanguage == ExpressionLanguage.CSharp
                        ? TestDataQueueTemplates.Windows_CSharp_DynamicTestData
                        : TestDataQueueTemplates.Windows_VisualBasic_DynamicTestData;
                    break;

                case TargetFramework.Portable:
                    content = project.ExpressionLanguage == ExpressionLanguage.CSharp
                        ? TestDataQueueTemplates.Portable_CSharp_DynamicTestData
                        : TestDataQueueTemplates.Portable_VisualBasic_DynamicTestData;
                    break;
            }

            // Whitespace-only template content is turned into an empty string so the caller can
            // detect it.
            return !content.IsNullOrWhiteSpace() ? content : string.Empty;
        }

        private void EnsureOutputDirectoryExists(string filePath)
        {
            // The setup file may target a folder that does not exist yet, so its parent directory
            // is created first.
            var directory = _fileSystem.Path.GetDirectoryName(filePath);

            if (!_fileSystem.Directory.Exists(directory))
            {
                _fileSystem.Directory.CreateDirectory(directory);
            }
        }

        private TestDataQueueVariationModel GetTestDataQueueVariationModel(string dataVariationFilePath)
        {
            if (_fileSystem.File.Exists(dataVariationFilePath))
            {
                try
                {
                    // With TypeNameHandling.None, type names written in the file do not decide
                    // which type is created; read or parse errors are traced and give null.
                    return JsonParser.DeserializeObject<TestDataQueueVariationModel>(_fileSystem.File.ReadAllText(dataVariationFilePath), TypeNameHandling.None);
                }
                catch (Exception ex)
                {
                    ex.Trace();
                }
            }

            return null;
        }

        private static void CheckInstalledRequiredDependencies(IWorkflowProject project)
        {
            // Uses the overload that strips range brackets from dependency versions, and puts the
            // package Id and required version into the error message.
            if (!DataVariationSharedConstants.MinimumRequirementPackageTestDataQueue.AreDynamicTestDataDependenciesInstalled(project))
            {
                throw new RecoverableException(string.Format(
                        LocalizationResources.strings.ErrorPublishOrRunTestDataQueue_DataVariation,
                        DataVariationSharedConstants.MinimumRequirementPackageTestDataQueue.Id,
                        DataVariationSharedConstants.MinimumRequirementPackageTestDataQueue.Version));
            }
        }

        private static UiPath.Studio.Entities.Models.Api.QueryRequest TryGetQueryRequest(string request)
        {
            try
            {
                // Any exception, such as one from empty or malformed filter JSON, is traced and
                // replaced by a default request.
                return JsonParser.DeserializeObject<UiPath.Studio.Entities.Models.Api.QueryRequest>(request, TypeNameHandling.None);
            }
            catch (Exception ex)
            {
                ex.Trace();
            }
            return new UiPath.Studio.Entities.Models.Api.QueryRequest();
        }
    }
}
