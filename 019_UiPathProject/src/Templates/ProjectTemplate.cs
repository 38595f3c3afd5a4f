/*
 * Project template that copies a stored folder tree into a new project root and checks the chosen
 * name before creation. Save takes the template from the machine's templates folder and mirrors
 * its subfolders, then its files, under RootPath.
 */
using UiPath.Shared.Configuration;
using System.IO;
using System;

namespace UiPath.Project.Templates
{
    public class ProjectTemplate : ItemTemplate
    {
        public string ProjectDescription { get; set; }

        public ProjectTemplate()
        {            
        }

        public string ProjectDirectoryName { get; set; }      

        public void Save()
        {
            // Create project folder
            if (!Directory.Exists(RootPath))
            {
                Directory.CreateDirectory(RootPath);
            }

            var srcPath = Path.Combine(MachineConfiguration.ProjectTemplatesFolder, ProjectDirectoryName);

            // Create subdirectories
            foreach (var directory in Directory.GetDirectories(srcPath, "*", SearchOption.AllDirectories))
            {
                // Folders are created first so that each file copy below has its target folder.
                // Replace swaps the source prefix, so T\Basic\Lib becomes C\P\Lib when RootPath is
                // C\P.
                Directory.CreateDirectory(directory.Replace(srcPath, RootPath));
            }

            // Create project files
            foreach (var file in Directory.GetFiles(srcPath, "*", SearchOption.AllDirectories))
            {
                // File.Copy without overwrite throws if the target file already exists.
                File.Copy(file, file.Replace(srcPath, RootPath));
            }
        }

        public override bool VerifyNameAndPath()
        {
            if (base.VerifyNameAndPath() == false)
            {
                return false;
            }

            // Invalid names throw rather than return false; only a failed base check returns
            // false.
            if (this.Name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new Exception("Invalid project name.");
            }

            if (Directory.Exists(Path.Combine(RootPath, Name)))
            {
                throw new Exception(string.Format("{0} already exists.", Name));
            }
            return true;
        }
    }
}
