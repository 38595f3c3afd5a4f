/*
 * Carries the file category switches and an item filter passed to the files provider. The same
 * flags mean "include" for GetFilesByType and "exclude" for GetFiles. Instances are built with All
 * or None and then varied with With.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Project.FilesProvider
{
    public class FileTypeOptions
    {
        public bool Ignored { get; set; }

        public bool InProgress { get; set; }

        public bool TestCases { get; set; }

        public bool TemplateFiles { get; set; }

        public bool PrivateWorkflows { get; set; }

        public bool LocalGeneratedFiles { get; set; }

        /// <summary>
        /// Returns a new instance on each access, so changing one result never affects later
        /// callers.
        /// </summary>
        public static FileTypeOptions All => new FileTypeOptions()
        {
            Ignored = true,
            InProgress = true,
            TestCases = true,
            TemplateFiles = true,
            PrivateWorkflows = true,
            LocalGeneratedFiles = true
        };

        public static FileTypeOptions None => new FileTypeOptions();
        /// <summary>
        /// Copies every flag, but FilteredItems shares the same collection reference rather than a
        /// copied one.
        /// </summary>
        public FileTypeOptions Copy()
        {
            return new FileTypeOptions()
            {
                Ignored = Ignored,
                InProgress = InProgress,
                TestCases = TestCases,
                TemplateFiles = TemplateFiles,
                PrivateWorkflows = PrivateWorkflows,
                LocalGeneratedFiles = LocalGeneratedFiles,
                FilteredItems = FilteredItems
            };
        }

        /// <summary>
        /// Works on a copy, and a null argument keeps the copied value. For example,
        /// All.With(testCases: false) turns off only TestCases. Because a null filteredItems is
        /// ignored, pass an empty collection to clear the filter.
        /// </summary>
        public FileTypeOptions With(
            bool? ignored = null,
            bool? inProgress = null,
            bool? testCases = null,
            bool? templateFiles = null,
            bool? privateWorkflows = null,
            bool? localGeneratedFiles = null,
            IReadOnlyCollection<string> filteredItems = null)
        {
            var result = Copy();

            if (ignored.HasValue)
            {
                result.Ignored = ignored.Value;
            }

            if (inProgress.HasValue)
            {
                result.InProgress = inProgress.Value;
            }

            if (testCases.HasValue)
            {
                result.TestCases = testCases.Value;
            }

            if (templateFiles.HasValue)
            {
                result.TemplateFiles = templateFiles.Value;
            }

            if (privateWorkflows.HasValue)
            {
                result.PrivateWorkflows = privateWorkflows.Value;
            }

            if (localGeneratedFiles.HasValue)
            {
                result.LocalGeneratedFiles = localGeneratedFiles.Value;
            }

            if (filteredItems != null)
            {
                result.FilteredItems = filteredItems;
            }

            return result;
        }

        /// <summary>
        /// Starts as an empty array, so FilterFiles never receives null unless the setter is given
        /// null.
        /// </summary>
        public IReadOnlyCollection<string> FilteredItems { get; set; } = Array.Empty<string>();
    }
}
