namespace UiPath.Studio.ProjectPackager.Publish.Models
{
    /// <summary>
    /// An existing package whose content a template package merges into its own (TemplatePackProcessor).
    /// </summary>
    public sealed class ExistingPackageAdditionalContent
    {
        public string PackagePath { get; set; }
    }
}
