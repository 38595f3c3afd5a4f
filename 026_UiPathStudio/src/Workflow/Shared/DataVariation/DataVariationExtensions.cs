/*
 * Locates data variation files in a project and links them to test cases and test case templates
 * through each item's DataVariationFilePath. The whole-project queries read all file infos of each
 * kind, drop items with no variation path, and merge the results without case-sensitive
 * duplicates. The per-item checks resolve one path to its file info and test whether it carries a
 * variation. The two package checks find the project's copy of a package by Id and compare its
 * version with the minimum the package states.
 */
using System.Collections.Generic;
using System.Linq;
using NuGet.Versioning;
using UiPath.Activities.Contracts;
using UiPath.Project;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Shared.Extensions;
using UiPath.Studio.Activities.Api;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Shared.Utilities;
using UiPath.NuGet;

namespace UiPath.Studio.Workflow.Shared.DataVariation
{
    public static class DataVariationExtensions
    {
        /// <summary>
        /// The folder name is resolved against the given project directory, so the result sits
        /// inside the project root.
        /// </summary>
        public static string GetDataVariationFolderPath(this string projectDirectory) =>
            ".variations".MakeAbsolute(projectDirectory);

        public static IEnumerable<string> GetAllKnownDataVariationFiles(this IProject project)
        {
            var testCaseDataVariationFiles = GetAllTestCaseDataVariationFiles(project);
            var templateDataVariationFiles = GetAllTemplateDataVariationFiles(project);

            // Each list is already distinct, and this merge also drops a path that appears in both
            // lists when the two differ only in letter case.
            return testCaseDataVariationFiles.Union(templateDataVariationFiles, PathComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A null project yields an empty sequence instead of throwing, and items with no variation
        /// path are skipped.
        /// </summary>
        public static IEnumerable<string> GetAllTestCaseDataVariationFiles(this IProject project) =>
            (project?.GetAllFileInfo<TestCaseFileInfo>() ?? Enumerable.Empty<TestCaseFileInfo>())
            .Where(info => info.DataVariationFilePath != null)
            .Select(info => info.DataVariationFilePath)
            .Distinct(PathComparer.OrdinalIgnoreCase);

        public static IEnumerable<string> GetAllTemplateDataVariationFiles(this IProject project) =>
            (project?.GetAllFileInfo<TestCaseTemplateFileInfo>() ?? Enumerable.Empty<TestCaseTemplateFileInfo>())
            .Where(info => info.DataVariationFilePath != null)
            .Select(info => info.DataVariationFilePath)
            .Distinct(PathComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Gets all the file items that have the <paramref name="dataVariationPath"/> set as the <see cref="IHasDataVariation.DataVariationFilePath"/>
        /// They will all be used to generate the specific combinations of dataVariations and TestCases
        /// </summary>
        public static IEnumerable<ProjectFileInfo> GetAllKnownTestCasesForDataVariation(this IProject project, string dataVariationPath)
        {
            // A null path returns an empty list instead of matching every item whose own variation
            // path is also null.
            if (dataVariationPath is null)
            {
                return new List<ProjectFileInfo>();
            }

            // Here paths are compared with string ==, so letter case must match exactly, unlike
            // the case-insensitive comparer used by the listing methods above.
            var testCaseFiles = (project?.GetAllFileInfo<TestCaseFileInfo>() ?? Enumerable.Empty<TestCaseFileInfo>())
            .Where(info => info.DataVariationFilePath == dataVariationPath)
            .Select(info => info as ProjectFileInfo);

            var templateFiles = (project?.GetAllFileInfo<TestCaseTemplateFileInfo>() ?? Enumerable.Empty<TestCaseTemplateFileInfo>())
                .Where(info => info.DataVariationFilePath == dataVariationPath)
                .Select(info => info as ProjectFileInfo);

            // No comparer is passed, so duplicates are found by ProjectFileInfo's own equality.
            return testCaseFiles.Union(templateFiles);
        }

        public static string GetDataVariation(this IProject project, string projectItemLocation)
        {
            var projectItemInfo = project.GetFileInfo(projectItemLocation);
            // Items whose file info does not implement IHasDataVariation give null rather than
            // throwing.
            return (projectItemInfo as IHasDataVariation)?.DataVariationFilePath;
        }

        public static bool HasDataVariation(this IProject project, string testCasePath)
        {
            var info = project.GetFileInfo(testCasePath);

            // An empty path counts as having no variation, the same as null.
            return info is IHasDataVariation hasDataVariation && !string.IsNullOrEmpty(hasDataVariation.DataVariationFilePath);
        }

        public static bool AnyHaveDataVariations(this IProject project, IEnumerable<string> testCasePaths)
        {
            // Stops at the first path that has a variation; an empty list gives false.
            return testCasePaths.Any(p => project.HasDataVariation(p));
        }

        /// <summary>
        /// Determine if testdata dependencies exist and are compatible in the current project
        /// </summary>
        public static bool AreDynamicTestDataDependenciesInstalled(this Package package, IProject project)
        {
            var activitiesPackage = project.AllPackages.FirstOrDefault(a => a.Id == package.Id);

            // True only if the package is present, its version parses, and it is at least the
            // required version; for example 22.8.0 on the project passes a 22.7.0 minimum.
            // SemanticVersion.Parse throws if the required version string is not valid.
            return activitiesPackage != null &&
                SemanticVersion.TryParse(activitiesPackage.Version, out var minVersionOnProject) &&
                minVersionOnProject >= SemanticVersion.Parse(package.Version);
        }

        /// <summary>
        /// Determine if testdata dependencies exist and are compatible in one project
        /// </summary>
        public static bool AreDynamicTestDataDependenciesInstalled(this Package package, IWorkflowProject project)
        {
            // A null project counts as not having the dependency.
            if (project == null) return false;
            var activitiesPackage = project.Dependencies.FirstOrDefault(a => a.Id == package.Id);

            // Dependency versions can be written as ranges in brackets, so "[22.7.0]" is reduced
            // to "22.7.0" before it is parsed and compared.
            return activitiesPackage.Id != null &&
                   SemanticVersion.TryParse(activitiesPackage.Version.Replace("[", "").Replace("]", ""), out var minVersionOnProject) &&
                   minVersionOnProject >= SemanticVersion.Parse(package.Version);
        }
    }
}
