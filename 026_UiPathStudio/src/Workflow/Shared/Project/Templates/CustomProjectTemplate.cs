/*
 * Describes a user-defined project template, either empty or captured from an existing workflow
 * project, and writes it to disk as template.json. The project-based constructor copies the
 * project's name, dependencies, entry points, and runtime, design and publish options into the
 * template's properties, using fixed defaults where an options object is null. CreateTemplateData
 * maps those properties onto a TemplateData object. SaveUserTemplateJson serializes that object as
 * indented JSON into the destination folder. TryHandlePrompter hands the template to a
 * custom-template prompt when the prompter is one.
 */
using System.IO.Abstractions;
using Newtonsoft.Json;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Plugin.Workflow.Shared.Project;
using UiPath.Studio.Shared;
using UiPath.Studio.Workflow.Shared.NewItemWizard;

namespace UiPath.Studio.Workflow.Shared.Project.Templates;

public sealed class CustomProjectTemplate : ProjectTemplate
{
    public override bool IsUserDefined => true;

    /// <summary>
    /// Only prompters implementing ICustomProjectTemplatePrompt are handled; any other gets false,
    /// so the caller can look for another handler.
    /// </summary>
    public override bool TryHandlePrompter(IPrompter prompt)
    {
        if(prompt is ICustomProjectTemplatePrompt customPrompt)
        {
            customPrompt.Prompt(this);
            return true;
        }

        return false;
    }

    public const string WorkflowTemplateFilename = "template.json";

    public CustomProjectTemplate()
    {
    }

    public CustomProjectTemplate(IWorkflowProject project)
    {
        TemplateName = project.Name;
        DefaultName = project.Name.StripWhitespaces();
        ProjectDescription = project.Description;
        // ToList copies the references into a new list, so later changes to the project's list do
        // not reach the template.
        PredefinedDependencies = project.ReferencedPackages.ToList();
        Destination = project.LocalDataDirectory;

        IsBlank = false;

        MainFile = project.Main;
        EntryPoints = project.EntryPoints?.ToList();
        EntitiesStores = project.EntitiesStores?.ToList();
        ExceptionHandlerWorkflow = project.RuntimeOptions?.ExceptionHandlerWorkflow;
        DisplayPriority = TemplateDisplayPriority.Last;
        OutputType = project.DesignOptions?.OutputType ?? OutputType.Process;
        ProjectProfile = project.DesignOptions?.ProjectProfile ?? ProjectProfile.Development;
        SourceFolderName = project.ProjectDirectory;
        ExpressionLanguage = project.ExpressionLanguage;
        TargetFramework = project.TargetFramework;
        SupportsPersistence = project.RuntimeOptions?.SupportsPersistence ?? false;
        AutoDispose = project.RuntimeOptions?.AutoDispose ?? false;
        // When RuntimeOptions is null, RequiresUserInteraction and IsPausable default to true, and
        // the other runtime flags default to false.
        RequiresUserInteraction = project.RuntimeOptions?.RequiresUserInteraction ?? true;
        ReadyForPiP = project.RuntimeOptions?.ReadyForPiP ?? false;
        StartsInPiP = project.RuntimeOptions?.StartsInPiP ?? false;
        IsPausable = project.RuntimeOptions?.IsPausable ?? true;
        IsAttended = project.RuntimeOptions?.IsAttended ?? false;
        FileInfoCollection = project.DesignOptions?.FileInfoCollection;
        // When DesignData is null, both SeparateRuntimeDependencies and IncludeSources default to
        // true.
        SeparateRuntimeDependencies = project.DesignData?.SeparateRuntimeDependencies ?? true;
        IncludeSources = project.DesignData?.IncludeSources ?? true;
        PackageIconUrl = project.PublishData?.IconUrl;
    }

    public TemplateData CreateTemplateData()
    {
        // Collection properties are copied with ToList so the data object holds its own lists; a
        // null collection stays null.
        TemplateData data = new TemplateData()
        {
            Name = TemplateName,
            Description = TemplateDescription,
            Label = TemplateLabel,
            DefaultProjectName = DefaultName,
            DefaultProjectDescription = ProjectDescription,
            Dependencies = new Dictionary<string, string>(),
            IconUri = IconKey,
            OutputType = OutputType,
            ProjectProfile = ProjectProfile,
            MainFile = MainFile,
            EntryPoints = EntryPoints?.ToList(),
            EntitiesStores = EntitiesStores?.ToList(),
            PrivateFiles = PrivateFiles?.ToList(),
            ExceptionHandlerWorkflow = ExceptionHandlerWorkflow,
            ExpressionLanguage = ExpressionLanguage,
            TargetFramework = TargetFramework,
            SupportsPersistence = SupportsPersistence,
            FileInfoCollection = FileInfoCollection?.ToList(),
            RequiresUserInteraction = RequiresUserInteraction,
            PipType = PipType,
            ReadyForPiP = ReadyForPiP,
            StartsInPiP = StartsInPiP,
            IsPausable = IsPausable,
            IsAttended = IsAttended,
            PackageIconUrl = PackageIconUrl
        };

        // Each predefined dependency is converted to a package and stored as Id to Version. Two
        // dependencies with the same Id make Dictionary.Add throw.
        foreach(var package in PredefinedDependencies.Select(p => p.ToPackage()))
        {
            data.Dependencies.Add(package.Id, package.Version);
        }

        return data;
    }

    public void SaveUserTemplateJson(string destinationDir, IFileSystem fileSystem)
    {
        // The file name is always template.json, placed directly in destinationDir.
        string file = fileSystem.Path.Combine(destinationDir, WorkflowTemplateFilename);

        var templateData = CreateTemplateData();

        using StreamWriter filestream = new(file, append: false);
        // The writer above is opened with append false, so an existing template.json is replaced
        // rather than extended.
        string txt = JsonConvert.SerializeObject(templateData, Formatting.Indented);
        filestream.Write(txt);
    }
}
