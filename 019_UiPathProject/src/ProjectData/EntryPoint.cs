/*
 * Identifies one entry workflow by file path, with optional privacy and typed input and output
 * arguments. Clone copies these into a new instance with a newly generated UniqueId.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UiPath.Project.ProjectData
{
    public sealed class EntryPoint : ICloneable
    {
        public Guid UniqueId { get; set; } = Guid.NewGuid();
        public string FilePath { get; set; }
        public bool? IsPrivate { get; set; }
        public List<ProjectInArgument> Input { get; set; } = new List<ProjectInArgument>();
        public List<ProjectOutArgument> Output { get; set; } = new List<ProjectOutArgument>();

        public object Clone()
        {
            // UniqueId is not copied, so the initializer gives the copy a new Guid. Null Input or
            // Output lists stay null, and the argument objects are cloned one by one.
            return new EntryPoint()
            {
                FilePath = FilePath,
                IsPrivate = IsPrivate,
                Input = Input?.Select(i => i.Clone() as ProjectInArgument).ToList(),
                Output = Output?.Select(o => o.Clone() as ProjectOutArgument).ToList()
            };
        }
    }
}
