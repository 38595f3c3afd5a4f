/*
 * Holds a package's id, version and location, plus an install flag. The three-argument constructor
 * fills all but IsInstalled, which stays false until it is set.
 */
using System;

// ReSharper disable CheckNamespace
namespace UiPath.Project.Deploy
    // ReSharper restore CheckNamespace
{
    public class WorkflowProjectPackage
    {
        public string Location { get; set; }
        public string Id { get; set; }
        public Version Version { get; set; }
        public bool IsInstalled { get; set; }

        public WorkflowProjectPackage()
        {

        }

        public WorkflowProjectPackage(string packageId, Version version, string path)
        {
            Location = path;
            Id = packageId;
            Version = version;
        }
    }
}
