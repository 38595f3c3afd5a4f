/*
 * Extension methods that find data variation files, find the project items that point at a given
 * file, and check whether packages needed for dynamic test data are installed. File lists come
 * from both test case and test case template file infos, and listing ignores case while lookup by
 * path compares exactly. Both dependency checks require the installed version of a package with
 * the same Id to be at least the package's own version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NuGet.Versioning;
using UiPath.Activities.Contracts;
using UiPath.Project;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Shared.Extensions;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Shared.Utilities;
using UiPath.NuGet;

namespace UiPath.Studio.Plugin.Workflow.DataVariation
{
    public static class DataVariationExtensions
    {
        /// <summary>
        /// Gets the {project}/.variations directory path.
        /// </summary>
        public static string GetDataVariationFolderPath(this string projectDirectory) =>
            ".variations".MakeAbsolute(projectDirectory);

        /// <summary>
        /// Retrieves all known data variation file names referenced by the project's test cases and templates.
        /// </summary>
        public static IEnumerable<string> GetAllKnownDataVariationFiles(this IProject project)
        {
            // Both lists are already de-duplicated ignoring case; Union below also ignores
            // case, so names differing only in case appear once.
            var inTestCases = project.GetAllTestCaseDataVariationFiles();
            var inTemplates = project.GetAllTemplateDataVariationFiles();

            return inTestCases.Union(inTemplates, PathComparer.OrdinalIgnoreCase);
        }

        public static IEnumerable<string> GetAllTestCaseDataVariationFiles(this IProject project)
        {
            // A null project gives an empty sequence instead of throwing, and items without a data
            // variation path are dropped before de-duplication.
            return (project?.GetAllFileInfo<TestCaseFileInfo>() ?? Enumerable.Empty<TestCaseFileInfo>())
                .Where(info => info.DataVariationFilePath != null)
                .Select(info => info.DataVariationFilePath)
                .Distinct(PathComparer.OrdinalIgnoreCase);
        }

        public static IEnumerable<string> GetAllTemplateDataVariationFiles(this IProject project)
        {
            // Same filtering as the test case variant, applied to template file infos.
            return (project?.GetAllFileInfo<TestCaseTemplateFileInfo>() ?? Enumerable.Empty<TestCaseTemplateFileInfo>())
                .Where(info => info.DataVariationFilePath != null)
                .Select(info => info.DataVariationFilePath)
                .Distinct(PathComparer.OrdinalIgnoreCase);
        }

        public static IEnumerable<ProjectFileInfo> GetAllKnownTestCasesForDataVariation(this IProject project, string dataVariationPath)
        {
            // Returning early matters: with a null path the filters below would match every item
            // that has no data variation.
            if (dataVariationPath is null)
            {
                return new List<ProjectFileInfo>();
            }

            // Exact, case-sensitive comparison, unlike the case-insensitive listing methods above.
            var testCasesInTestCases = (project?.GetAllFileInfo<TestCaseFileInfo>() ?? Enumerable.Empty<TestCaseFileInfo>())
                .Where(info => info.DataVariationFilePath == dataVariationPath)
                .Select(info => info as ProjectFileInfo);

            var testCasesInTemplates = (project?.GetAllFileInfo<TestCaseTemplateFileInfo>() ?? Enumerable.Empty<TestCaseTemplateFileInfo>())
                .Where(info => info.DataVariationFilePath == dataVariationPath)
                .Select(info => info as ProjectFileInfo);

            // Union drops items that are equal under their default equality.
            return testCasesInTestCases.Union(testCasesInTemplates);
        }

        public static string GetDataVariation(this IProject project, string projectItemLocation)
        {
            // Gives null when the item is unknown or its file info does not carry a data
            // variation.
            var info = project.GetFileInfo(projectItemLocation);
            var dataVariation = null as string;
            if (info is IHasDataVariation hdv)
            {
                dataVariation = hdv.DataVariationFilePath;
            }
            return dataVariation;
        }

        public static bool HasDataVariation(this IProject project, string testCasePath)
        {
            // An empty path counts as no variation here, although GetDataVariation would still
            // return it.
            return project.GetFileInfo(testCasePath) is IHasDataVariation hdv
                        && !string.IsNullOrEmpty(hdv.DataVariationFilePath);
        }

        public static bool AnyHaveDataVariations(this IProject project, IEnumerable<string> testCasePaths)
        {
            // Stops at the first path that has a variation; an empty sequence gives false.
            return testCasePaths.Any(p => project.HasDataVariation(p));
        }

        public static bool AreDynamicTestDataDependenciesInstalled(this Package package, IProject project)
        {
            // Matches by exact Id equality; the first matching package wins.
            var projectPackage = project.AllPackages.FirstOrDefault(a => a.Id == package.Id);

            // An unparseable installed version gives false, while an unparseable required version
            // makes Parse throw; e.g. installed 2.1.0 against required 2.0.0 gives true.
            return projectPackage != null &&
                   SemanticVersion.TryParse(projectPackage.Version, out var version) &&
                   version >= SemanticVersion.Parse(package.Version);
        }

        public static bool AreDynamicTestDataDependenciesInstalled(this Package package, IWorkflowProject project)
        {
            if (project == null)
            {
                return false;
            }

            var projectPackage = project.Dependencies.FirstOrDefault(a => a.Id == package.Id);

            // Brackets are stripped so an exact version range such as [1.2.0] parses as 1.2.0
            // before the comparison.
            return projectPackage.Id != null &&
                SemanticVersion.TryParse(projectPackage.Version.Replace("[", "").Replace("]", ""), out var version) &&
                version >= SemanticVersion.Parse(package.Version);
        }
    }
}
