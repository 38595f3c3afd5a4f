/*
 * Base unit of analysis work, identified by an id and a path.
 */
using System;

namespace UiPath.Analyzer.Shared.Args
{
    [Serializable]
    public class WorkItem
    {
        public string WorkItemId { get; set; }
        public string Path { get; set; }
    }
}
