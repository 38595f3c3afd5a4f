namespace UiPath.Studio.CodedWorkflow.Shared.Models
{
    public class DesignTimeAssemblyInfo
    {
        public int DesignSourceCodeHash { get; set; }
        public string RelativeFileName { get; set; }
        public string[] Packages { get; set; }
    }
}
