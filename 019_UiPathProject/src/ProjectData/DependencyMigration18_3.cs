/*
 * Supplies the DepedencyMigration base with two fixed package lists for this step. One maps
 * package names to the versions to add, and the other holds names to remove. The
 * available-packages dictionary goes unchanged to the base constructor.
 */
using System;
using System.Collections.Generic;
using NuGet.Versioning;

namespace UiPath.Project.ProjectData
{
    public class DependencyMigration18_3 : DepedencyMigration
    {
        public DependencyMigration18_3(Dictionary<string, string> availablePackages) : base(availablePackages)
        {
        }

        /// <summary>
        /// Each read builds a new dictionary, so a caller's changes never reach the next read. Keys
        /// compare case-sensitively under the invariant culture, and PackagesToRemove below works
        /// the same way.
        /// </summary>
        protected override Dictionary<string, string> PackagesToAdd =>
            new Dictionary<string, string>(StringComparer.InvariantCulture)
            {
                { "UiPath.UIAutomation.Activities", "19.10.1"},
                { "UiPath.System.Activities", "18.3.6877.28276"},
            };

        protected override HashSet<string> PackagesToRemove => new HashSet<string>(StringComparer.InvariantCulture)
        {
            "UiPath.Core.Activities",
            "UiPath.V7.Activities",
            "UiPath.Platform.Activities",
            "UiPath.Framework.Activities",
            "UiPath.UIAutomationX.Activities",
            "UiPath.UIAutomationNext.Activities",
        };
    }
}
