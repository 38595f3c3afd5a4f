/*
 * Writes custom project template metadata to a template.json file for standalone packaging; all
 * other template operations are inert and report nothing found. SaveUserTemplateJson filters the
 * incoming template, CreateTemplateData maps it into the private TemplateData shape, and
 * Newtonsoft.Json serializes that shape with indentation before the injected file system writes
 * it. DeleteUserTemplateJson removes the same file name from a directory when it exists. The
 * TemplatesUpdated event fires only when NotifyTemplatesUpdated is called.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Shared;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Workflow.Shared.Project.Templates;
using Newtonsoft.Json;

namespace UiPath.Studio.ProjectPackager.Packager.Services;

/// <summary>
/// Lightweight template service for standalone mode that writes template metadata to template.json.
/// </summary>
internal sealed class StandaloneTemplateService : ITemplateService
{
    /// <summary>
    /// Every path and file operation goes through this abstraction rather than System.IO directly,
    /// so a substituted file system sees all reads and writes.
    /// </summary>
    private readonly IFileSystem _fileSystem;

    public StandaloneTemplateService(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }

    public event EventHandler TemplatesUpdated;

    public void SaveUserTemplateJson(IProjectTemplate template, string destinationDir)
    {
        // Only a CustomProjectTemplate with a non-empty Destination is written; any other
        // template, or a null or empty Destination, returns without touching disk. The file still
        // goes to destinationDir, not to Destination.
        if (template is not CustomProjectTemplate customProjectTemplate ||
            string.IsNullOrEmpty(customProjectTemplate.Destination))
        {
            return;
        }

        // WriteAllText below replaces any existing template.json in that directory.
        var templateJsonPath = _fileSystem.Path.Combine(destinationDir, "template.json");
        var templateData = JsonConvert.SerializeObject(CreateTemplateData(customProjectTemplate), Formatting.Indented);
        _fileSystem.File.WriteAllText(templateJsonPath, templateData);
    }

    public void DeleteUserTemplateJson(string destinationDir)
    {
        var templateJsonPath = _fileSystem.Path.Combine(destinationDir, "template.json");
        // The existence check makes deletion a no-op when no template.json is present.
        if (_fileSystem.File.Exists(templateJsonPath))
        {
            _fileSystem.File.Delete(templateJsonPath);
        }
    }

    /// <summary>
    /// Name and Description fall back only on null, so an empty TemplateName is kept as is.
    /// Collections are copied into new lists, and a null source collection stays null.
    /// DisplayPriority, IsBlank, NewTemplateTitle, IsLocalized and AutoDispose are never set here
    /// and serialize with their defaults.
    /// </summary>
    private static TemplateData CreateTemplateData(CustomProjectTemplate customProjectTemplate)
    {
        var data = new TemplateData
        {
            Name = customProjectTemplate.TemplateName ?? customProjectTemplate.DefaultName,
            Description = customProjectTemplate.TemplateDescription ?? customProjectTemplate.ProjectDescription,
            Label = customProjectTemplate.TemplateLabel,
            DefaultProjectName = customProjectTemplate.DefaultName,
            DefaultProjectDescription = customProjectTemplate.ProjectDescription,
            FileInfoCollection = customProjectTemplate.FileInfoCollection?.ToList(),
            EntryPoints = customProjectTemplate.EntryPoints?.ToList(),
            Dependencies = new Dictionary<string, string>(),
            IconUri = customProjectTemplate.IconKey,
            OutputType = customProjectTemplate.OutputType,
            ProjectProfile = customProjectTemplate.ProjectProfile,
            MainFile = customProjectTemplate.MainFile,
            EntitiesStores = customProjectTemplate.EntitiesStores?.ToList(),
            PrivateFiles = customProjectTemplate.PrivateFiles?.ToList(),
            ExceptionHandlerWorkflow = customProjectTemplate.ExceptionHandlerWorkflow,
            ExpressionLanguage = customProjectTemplate.ExpressionLanguage,
            TargetFramework = customProjectTemplate.TargetFramework,
            SupportsPersistence = customProjectTemplate.SupportsPersistence,
            RequiresUserInteraction = customProjectTemplate.RequiresUserInteraction,
            PipType = customProjectTemplate.PipType,
            ReadyForPiP = customProjectTemplate.ReadyForPiP,
            StartsInPiP = customProjectTemplate.StartsInPiP,
            IsPausable = customProjectTemplate.IsPausable,
            IsAttended = customProjectTemplate.IsAttended,
            PackageIconUrl = customProjectTemplate.PackageIconUrl,
            SourceProjectName = customProjectTemplate.SourceProjectName
        };

        // Fills the Dependencies map, which starts empty, keyed by package Id.
        foreach (var pack in customProjectTemplate.PredefinedDependencies)
        {
            // Packages with a null or empty Id are skipped; a repeated Id overwrites the earlier
            // entry, so the last one wins.
            if (!string.IsNullOrEmpty(pack.Id))
            {
                // A fixed dependency is written as an exact-version range in brackets, for example
                // Version 1.2.3 becomes [1.2.3]; any other runtime behavior writes 1.2.3
                // unchanged.
                data.Dependencies[pack.Id] = pack.RuntimeBehavior == RuntimeBehavior.FixedDependency ? $"[{pack.Version}]" : pack.Version;
            }
        }

        return data;
    }

    /// <summary>
    /// The provider is not stored, so the returned shared disposable has nothing to release.
    /// </summary>
    public IDisposable RegisterTemplateProvider<TemplateType>(ITemplateProvider<TemplateType> templateProvider)
        where TemplateType : ITemplate
    {
        return NoOpDisposable.Instance;
    }

    public void RegisterTemplateSource<TTemplate>(ITemplateSource<TTemplate> source) where TTemplate : ITemplate
    {
    }

    /// <summary>
    /// Reports no supported templates for any location, matching the defaults returned by the
    /// lookups below.
    /// </summary>
    public IEnumerable<string> GetSupportedTemplateIds<TemplateType>(string location = null)
        where TemplateType : ITemplate
    {
        return Enumerable.Empty<string>();
    }

    public TemplateType GetTemplate<TemplateType>(string id) where TemplateType : ITemplate => default;

    public TemplateType GenerateTemplate<TemplateType>(string filePath) where TemplateType : ITemplate => default;

    public TemplateType LoadUserTemplate<TemplateType>(string templateFolder) where TemplateType : ITemplate => default;

    public void SaveProjectAsTemplate(IProject project)
    {
    }

    public string GetTemplateIconUriForProject(IProject project) => null;

    public void DeleteTemplate<TemplateType>(string key) where TemplateType : ITemplate
    {
    }

    public Task ScanForTemplates() => Task.CompletedTask;

    public void NotifyTemplatesUpdated()
    {
        // The null-conditional call means nothing happens when no handler is subscribed.
        TemplatesUpdated?.Invoke(this, EventArgs.Empty);
    }

    public bool ContainsTemplate<TTemplate>(string folder) where TTemplate : ITemplate => false;

    /// <summary>
    /// One shared instance is enough because Dispose holds no state and does nothing.
    /// </summary>
    private sealed class NoOpDisposable : IDisposable
    {
        public static readonly NoOpDisposable Instance = new();

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Shape serialized into template.json; with no naming settings passed, each property name
    /// becomes the JSON key unchanged.
    /// </summary>
    private sealed class TemplateData
    {
        public string DefaultProjectDescription { get; set; }
        public string DefaultProjectName { get; set; }
        public Dictionary<string, string> Dependencies { get; set; }
        public string Description { get; set; }
        public TemplateDisplayPriority DisplayPriority { get; set; }
        public string ExceptionHandlerWorkflow { get; set; }

        /// <summary>
        /// Each ProjectFileInfo is written through ProjectFileInfoConverter instead of default
        /// serialization. The empty-list initializer is replaced in CreateTemplateData, which can
        /// leave the property null.
        /// </summary>
        [JsonProperty(ItemConverterType = typeof(ProjectFileInfoConverter))]
        public List<ProjectFileInfo> FileInfoCollection { get; set; } = [];

        public string IconUri { get; set; }
        public bool IsBlank { get; set; }
        /// <summary>
        /// CreateTemplateData always assigns this from the template, so the true default only
        /// applies to instances built elsewhere; IsPausable below behaves the same way.
        /// </summary>
        public bool RequiresUserInteraction { get; set; } = true;
        public string Label { get; set; }
        public string MainFile { get; set; }
        public List<EntryPoint> EntryPoints { get; set; }
        public List<ProjectEntitiesStoreData> EntitiesStores { get; set; }
        public string Name { get; set; }
        public string NewTemplateTitle { get; set; }
        public List<string> PrivateFiles { get; set; }
        public OutputType OutputType { get; set; }
        public ProjectProfile ProjectProfile { get; set; }
        public ExpressionLanguage ExpressionLanguage { get; set; }
        public TargetFramework TargetFramework { get; set; }
        public bool SupportsPersistence { get; set; }
        public PipType PipType { get; set; }
        public bool ReadyForPiP { get; set; }
        public bool StartsInPiP { get; set; }
        public bool IsPausable { get; set; } = true;
        public bool IsAttended { get; set; }
        public string SourceProjectName { get; set; }
        public bool IsLocalized { get; set; }
        public Uri PackageIconUrl { get; set; }
        public bool AutoDispose { get; set; }
    }
}
