namespace UiPath.Project.ProjectData.Metadata
{
    /// <summary>
    /// Class that define Unknown type project file info
    /// </summary>
    public class ProjectFileInfo : System.ICloneable
    {
        public string FileName { get; set; }

        public ProjectFileInfo(string fileName)
        {
            this.FileName = fileName;
        }

        public ProjectFileInfo()
        {
        }

        public virtual object Clone()
        {
            return new ProjectFileInfo(FileName);
        }
    }
}
