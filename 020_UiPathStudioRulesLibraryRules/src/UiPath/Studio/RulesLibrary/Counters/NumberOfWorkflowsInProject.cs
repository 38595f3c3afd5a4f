/*
 * Builds an informational counter that reports how many workflows a project has in each of its
 * folders. The directory of the first workflow's project file is taken as the project root. Every
 * directory found under it is registered with a zero count, and then each workflow is added to the
 * folder its relative path resolves to. Workflows that resolve to no folder fall under the "Root"
 * key. The folder map is then rendered as a title line, one line per folder that has workflows,
 * and a summary line with the folder and workflow totals.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Abstractions;
using System.Linq;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Utils;

namespace UiPath.Studio.RulesLibrary.Counters
{
    internal static class NumberOfWorkflowsInProject
    {
        private const string CounterId = "ST-ANA-003";
        private const string Root = "Root";

        /// <summary>
        /// The file system is captured by the lambda so Inspect can resolve paths. The Counter's
        /// own instance argument is ignored.
        /// </summary>
        internal static Counter<IWorkflowModel> Get(IFileSystem fileSystem)
        {
            return new Counter<IWorkflowModel>(
                Strings.ST_ANA_010_Name,
                CounterId,
                (items, _) => Inspect(items, fileSystem)
            );
        }

        private static InspectionResult Inspect(
            IReadOnlyCollection<IWorkflowModel> workflows,
            IFileSystem fileSystem)
        {
            var foldersAndTheirWorkflowCounts = GetFoldersAndTheirWorkflowCounts(workflows, fileSystem);

            return new InspectionResult
            {
                ErrorLevel = TraceLevel.Info,
                HasErrors = false,
                InspectionMessages = new List<InspectionMessage>
                {
                    GetMessage(foldersAndTheirWorkflowCounts, workflows.Count)
                }
            };
        }

        private static InspectionMessage GetMessage(
            Dictionary<string, int> foldersAndTheirWorkflowCounts,
            int totalCount)
        {
            var message = new System.Text.StringBuilder();
            message.AppendLine(Strings.ST_ANA_003_MessageTitle);
            // Folders with zero workflows are left out of the per-folder lines. The "Root" key is
            // shown with the localized root-folder keyword instead of its internal name.
            foreach (var pair in foldersAndTheirWorkflowCounts.Where(t => t.Value != 0))
            {
                message.AppendLine(string.Format(Strings.ST_ANA_003_PerFolderFormat,
                    pair.Key.Equals(Root) ? Strings.ST_ANA_003_RootFolderKeyword : pair.Key,
                    pair.Value));
            }
            // The folder total counts every key, including empty folders and Root. For example,
            // keys Root, A and B, with 2 workflows in Root and 1 in A, give lines for Root and A
            // and a summary of 3 folders and 3 workflows.
            message.AppendLine(string.Format(Strings.ST_ANA_003_SummaryFormat,
                foldersAndTheirWorkflowCounts.Keys.Count,
                totalCount
            ));
            return new InspectionMessage
            {
                Message = message.ToString()
            };
        }

        private static Dictionary<string, int> GetFoldersAndTheirWorkflowCounts(
            IReadOnlyCollection<IWorkflowModel> workflows,
            IFileSystem fileSystem)
        {
            // Root is always present, so the early returns below still yield a map with one folder
            // and a count of zero.
            var foldersAndTheirWorkflowCounts = new Dictionary<string, int>
            {
                { Root, 0 }
            };
            if (workflows.Count == 0)
            {
                return foldersAndTheirWorkflowCounts;
            }
            // All workflows are assumed to share the first one's project. When Project is null,
            // the null-conditional passes null on, and a null or empty directory ends the count
            // early.
            var projectDirectoryPath = (workflows.First().Project?.ProjectFilePath)
                .GetDirectoryName(fileSystem);
            if (string.IsNullOrEmpty(projectDirectoryPath))
            {
                return foldersAndTheirWorkflowCounts;
            }
            // Folders must be registered before counting, because the indexer increment below
            // throws KeyNotFoundException for any folder that is not already a key.
            InitializeProjectFolders(foldersAndTheirWorkflowCounts, projectDirectoryPath, fileSystem);
            AddWorkflowCountPerFolder(
                foldersAndTheirWorkflowCounts,
                projectDirectoryPath,
                workflows,
                fileSystem);
            return foldersAndTheirWorkflowCounts;
        }

        private static void AddWorkflowCountPerFolder(
            Dictionary<string, int> foldersAndTheirWorkflowCounts,
            string projectDirectoryPath,
            IReadOnlyCollection<IWorkflowModel> workflows,
            IFileSystem fileSystem)
        {
            foreach (var workflow in workflows)
            {
                // A null folder from GetFileDirectory means the workflow is filed under Root.
                var folder = workflow.RelativePath.GetFileDirectory(projectDirectoryPath, fileSystem)
                             ?? Root;
                foldersAndTheirWorkflowCounts[folder] += 1;
            }
        }

        private static void InitializeProjectFolders(
            Dictionary<string, int> foldersAndTheirWorkflowCounts,
            string projectDirectoryPath,
            IFileSystem fileSystem)
        {
            var projectDirectories = projectDirectoryPath.GetDirectoryNames(fileSystem);
            foreach (var directory in projectDirectories)
            {
                InitializeFolderCount(foldersAndTheirWorkflowCounts, directory);
            }
        }

        private static void InitializeFolderCount(Dictionary<string, int> foldersAndTheirWorkflowCounts, string folder)
        {
            // The check keeps Add from throwing when a directory name is already a key, such as
            // Root.
            if (!foldersAndTheirWorkflowCounts.ContainsKey(folder))
            {
                foldersAndTheirWorkflowCounts.Add(folder, 0);
            }
        }
    }
}
