/*
 * Event data naming the project items whose data variation changed and the variation path they now
 * use.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UiPath.Studio.Workflow.Shared.DataVariation.Models
{
    public sealed class DataVariationChangedEventArgs : EventArgs
    {
        public IEnumerable<string> ProjectItemPaths { get; }

        public string NewDataVariationPath { get; set; }

        public DataVariationChangedEventArgs(string projectItemPath, string newDataVariationPath)
        {
            // A single path is wrapped in a list, so handlers always see a sequence.
            ProjectItemPaths = new List<string>() { projectItemPath };
            NewDataVariationPath = newDataVariationPath;
        }

        public DataVariationChangedEventArgs(IEnumerable<string> projectItemPaths, string newDataVariationPath)
        {
            // ToList takes a snapshot, so later changes to the caller's sequence do not reach the
            // event; a null sequence throws.
            ProjectItemPaths = projectItemPaths.ToList();
            NewDataVariationPath = newDataVariationPath;
        }
    }
}
