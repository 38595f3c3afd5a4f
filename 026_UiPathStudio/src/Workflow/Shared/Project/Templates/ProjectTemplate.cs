/*
 * Describes a project template: display text, destination, entry points, dependencies, runtime
 * settings and the choices offered when a project is created. CopyFrom takes values from another
 * template and clones entry points, file infos and the group. It copies other lists into new
 * lists, so Clone returns a template whose collections can change without affecting the source.
 * Dependencies default to a shared immutable list of five standard packages. The group methods
 * find the language and framework choices from the members of the template group.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.App.Features;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Features;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Workflow.Shared.NewItemWizard;
using UiPath.Studio.Workflow.Shared.Project.Templates.CopyStrategies;

namespace UiPath.Studio.Workflow.Shared.Project.Templates
{
    public class ProjectTemplate : IProjectTemplate, IFeatureAware, ICopyFrom<ProjectTemplate>, IEditTemplateUserFlag, IQueryProjectTemplateGroup, IHasFeatureOrderingRules
    {
        public bool Result { get; set; }
        public string DefaultName { get; set; }
        public string Destination { get; set; }
        public string SourceFolderName { get; set; }
        public string MainFile { get; set; }
        public List<EntryPoint> EntryPoints { get; set; }
        public List<ProjectEntitiesStoreData> EntitiesStores { get; set; }
        public TemplateDisplayPriority DisplayPriority { get; set; }
        public bool IsDestinationReadOnly { get; set; }
        public OutputType OutputType { get; set; }
        public ProjectProfile ProjectProfile { get; set; }
        public string TemplateDescription { get; set; }
        public string TemplateName { get; set; }
        public string NewTemplateTitle { get; set; }
        public string UniqueId { get; set; }
        public string TemplateLabel { get; set; }
        /// <summary>
        /// Null and empty destinations are both invalid.
        /// </summary>
        public bool IsValid => !string.IsNullOrEmpty(Destination);
        public bool ShowExpressionLanguageSelection { get; set; }
        public virtual bool IsUserDefined { get; set; }
        public string ExceptionHandlerWorkflow { get; set; }

        public string KeyTipAccessText { get; set; }

        public IReadOnlyCollection<FeatureOrderingRules> FeatureSortingRules { get; set; }

        /// <summary>
        /// Only prompts of the project-template kind are handled; any other prompter yields false.
        /// </summary>
        public virtual bool TryHandlePrompter(IPrompter prompt) => prompt is IProjectTemplatePrompt p && p.Prompt(this);
        
        public string FactoryId { get; set; }
        public FeatureId Feature { get; set; }
        public bool IsBlank { get; set; }
        public bool IsTemplate { get; set; }
        public List<string> PrivateFiles { get; set; }
        public string ProjectDescription { get; set; }
        public bool ShowTargetFrameworkSelection { get; set; } = true;
        /// <summary>
        /// Defaults to the shared immutable standard list, which cannot be changed through this
        /// reference.
        /// </summary>
        public IEnumerable<ProjectPackage> PredefinedDependencies { get; set; } = s_standardDependencies;
        /// <summary>
        /// Each instance gets its own default strategy, which skips "project.json" and ".local"
        /// when copying.
        /// </summary>
        public IProjectTemplateCopyStrategy CopyStrategy { get; set; } = new ProjectTemplateCopyStrategy();

        /// <summary>
        /// Scalars and references are assigned directly. Entry points, file infos and the group are
        /// cloned. Entities stores, dependencies, private files and sorting rules become new lists
        /// that hold the same items. A null source collection stays null.
        /// </summary>
        public void CopyFrom(ProjectTemplate other)
        {
            DefaultName = other.DefaultName;
            Destination = other.Destination;
            IsDestinationReadOnly = other.IsDestinationReadOnly;
            DisplayPriority = other.DisplayPriority;
            FactoryId = other.FactoryId;
            Feature = other.Feature;
            IconKey = other.IconKey;
            IsBlank = other.IsBlank;
            IsUserDefined = other.IsUserDefined;
            IsTemplate = other.IsTemplate;
            MainFile = other.MainFile;
            // The as cast leaves a null entry for any clone that is not an EntryPoint.
            EntryPoints = other.EntryPoints?.Select(fi => fi.Clone() as EntryPoint).ToList();
            EntitiesStores = other.EntitiesStores?.ToList();
            ExceptionHandlerWorkflow = other.ExceptionHandlerWorkflow;
            // Turns the shared immutable default into this copy's own mutable List.
            PredefinedDependencies = other.PredefinedDependencies?.ToList();
            PrivateFiles = other.PrivateFiles?.ToList();
            ProjectDescription = other.ProjectDescription;
            ShowExpressionLanguageSelection = other.ShowExpressionLanguageSelection;
            ShowTargetFrameworkSelection = other.ShowTargetFrameworkSelection;
            Result = other.Result;
            SourceFolderName = other.SourceFolderName;
            TemplateDescription = other.TemplateDescription;
            TemplateLabel = other.TemplateLabel;
            TemplateName = other.TemplateName;
            NewTemplateTitle = other.NewTemplateTitle;
            UniqueId = other.UniqueId;
            ExpressionLanguage = other.ExpressionLanguage;
            TargetFramework = other.TargetFramework;
            SupportsPersistence = other.SupportsPersistence;
            AutoDispose = other.AutoDispose;
            OutputType = other.OutputType;
            ProjectProfile = other.ProjectProfile;
            FileInfoCollection = other.FileInfoCollection?.Select(fi => fi.Clone() as ProjectFileInfo).ToList();
            IsUserSelectable = other.IsUserSelectable;
            Source = other.Source;
            ModernBehavior = other.ModernBehavior;
            SeparateRuntimeDependencies = other.SeparateRuntimeDependencies;
            IncludeSources = other.IncludeSources;
            Group = other.Group?.Clone();
            KeyTipAccessText = other.KeyTipAccessText;
            RequiresUserInteraction = other.RequiresUserInteraction;
            PipType = other.PipType;
            ReadyForPiP = other.ReadyForPiP;
            StartsInPiP = other.StartsInPiP;
            IsPausable = other.IsPausable;
            IsAttended = other.IsAttended;
            PackageIconUrl = other.PackageIconUrl;
            AutomationHubIdeaUrl = other.AutomationHubIdeaUrl;
            SaveToCloud = other.SaveToCloud;
            CreateInSolution = other.CreateInSolution;
            SolutionName = other.SolutionName;
            SolutionLocation = other.SolutionLocation;
            FeatureSortingRules = other.FeatureSortingRules?.ToList();
            SourceProjectName = other.SourceProjectName;
        }

        /// <summary>
        /// Virtual so derived templates can return their own type; this version builds a plain
        /// ProjectTemplate, so only the members set in CopyFrom carry over.
        /// </summary>
        public virtual IProjectTemplate Clone()
        {
            ProjectTemplate clone = new ProjectTemplate();
            clone.CopyFrom(this);
            return clone;
        }
        
        /// <summary>
        /// Five fixed package id and version pairs, shared by every instance that does not set its
        /// own dependencies.
        /// </summary>
        static readonly ImmutableList<ProjectPackage> s_standardDependencies =
            ImmutableList.Create(
                new ProjectPackage("UiPath.UIAutomation.Activities", "22.10.4"),
                new ProjectPackage("UiPath.System.Activities", "22.10.4"),
                new ProjectPackage("UiPath.Excel.Activities", "2.8.3"),
                new ProjectPackage("UiPath.Mail.Activities", "1.8.3"),
                new ProjectPackage("UiPath.Testing.Activities", "22.10.3"));

        public void SetIsUserDefined(bool isUserDefined)
        {
            IsUserDefined = isUserDefined;
        }

        public bool GetHasMultiExpressionLanguageSupport()
        {
            // True when the group's members use at least two distinct expression languages:
            // languages X, X, Y form two groups, which gives true. With no group, the lifted
            // comparison of null against 2 gives false.
            return Group?.GroupBy(g => g.ExpressionLanguage).Count() >= 2;
        }

        public bool GetHasMultiTargetSupport()
        {
            // Same rule as above, applied to target frameworks; false when there is no group.
            return Group?.GroupBy(g => g.TargetFramework).Count() >= 2;
        }

        public IReadOnlyCollection<TargetFramework> GetSupportedTargetFrameworks()
        {
            // Returns the distinct frameworks in the order they first appear. Returns null, not an
            // empty array, when there is no group.
            return Group?.GroupBy(g => g.TargetFramework).Select(s => s.Key).ToArray();
        }

        public bool IsUserSelectable { get; set; } = true;
        public string SourceProjectName { get; set; }

        public ExpressionLanguage ExpressionLanguage { get; set; }
        public TargetFramework TargetFramework { get; set; }
        public bool SupportsPersistence { get; set; }
        public PipType PipType { get; set; }
        public bool ReadyForPiP { get; set; }
        public bool StartsInPiP { get; set; }
        public bool IsPausable { get; set; } = true;

        /// <summary>
        /// Nullable with a true default, so null stays a separate third state.
        /// </summary>
        public bool? SeparateRuntimeDependencies { get; set; } = true;

        public bool? IncludeSources { get; set; } = true;
        public bool RequiresUserInteraction { get; set; } = true;
        /// <summary>
        /// Starts empty, but CopyFrom sets it to null when the source's collection is null.
        /// </summary>
        public List<ProjectFileInfo> FileInfoCollection { get; set; } = new List<ProjectFileInfo>();
        public bool IsAttended { get; set; } = false;
        public bool? ModernBehavior { get; set; }
        /// <summary>
        /// Settable only inside the assembly, yet CopyFrom still carries it to copies.
        /// </summary>
        public bool AutoDispose { get; internal set; }
        /// <summary>
        /// Default icon, replaced by the source's key in CopyFrom.
        /// </summary>
        public string IconKey { get; set; } = "ProjectTemplateIcon";
        public TemplateSource? Source { get; set; }
        public IProjectTemplateGroup Group { get; set; }

        public Uri PackageIconUrl { get; set; }
        public string AutomationHubIdeaUrl { get; set; }
        public bool SaveToCloud { get; set; }
        public bool CreateInSolution { get; set; }
        public string SolutionName { get; set; }
        public string SolutionLocation { get; set; }
    }
}
