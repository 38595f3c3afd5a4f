/*
 * Describes a new workflow file and writes it. The target path is the root folder plus the name,
 * with the workflow extension added when it is missing, and Save writes Content to that path.
 */
using System;
using System.IO;

using UiPath.Project.Properties;

namespace UiPath.Project.Templates
{
    public class WorkflowTemplate : ItemTemplate
    {
        /// <summary>
        /// Gets or sets the content of the file.
        /// Override if you need to generate it programatically.
        /// </summary>
        public virtual string Content { get; set; }

        /// <summary>
        /// Gets the complete path of the output file.
        /// </summary>
        public string WorkflowPath => GetWorkflowFullPath();

        public WorkflowTemplate()
        {
            // Defaults to the process working directory, which ProjectManager sets to the project
            // folder when a project is opened.
            RootPath = Environment.CurrentDirectory;
        }

        public WorkflowTemplate(string name)
            : this()
        {
            Name = name;
        }

        public override bool VerifyNameAndPath()
        {
            // Returns false only for a blank name or root. An invalid file-name character, or a
            // target file that already exists, raises ArgumentException instead.
            if (!base.VerifyNameAndPath()) return false;

            if (Name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new ArgumentException("Invalid file name.");
            }
            if (File.Exists(GetWorkflowFullPath()))
            {
                throw new ArgumentException(string.Format("{0} already exists.", Name));
            }
            return true;
        }

        public virtual void Save(string workflowPath = null)
        {
            workflowPath = workflowPath ?? GetWorkflowFullPath();
            // WriteAllText replaces any existing file at the path. With a null Name and no
            // explicit path, the path is null and WriteAllText raises.
            File.WriteAllText(workflowPath, Content);
        }

        public string GetWorkflowFullPath()
        {
            if (Name == null) return null;
            var name = Name;
            // For the Name "Main", the result is RootPath combined with Main plus the extension. A
            // name that already ends in the extension is used unchanged.
            if (!name.EndsWith(Resources.WorkflowExtension))
            {
                name += Resources.WorkflowExtension;
            }
            return Path.Combine(RootPath, name);
        }
    }
}
