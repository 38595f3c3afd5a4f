/*
 * A plain settings bag for creating a new project JSON. It does no validation and sets no
 * defaults, so an unset reference stays null, an unset flag stays false and each enum starts at
 * its default value.
 */
using System;
using System.Collections.Generic;
using UiPath.Project.ProjectData;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Shared;

namespace UiPath.Project
{
    public sealed class CreateNewJsonArgs
    {
        public string FolderPath { get; set; }

        public string Main { get; set; }

        public string ExceptionHandlerWorkflow { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// DesignerType uses ProjectProfile, the enum that ProjectProfileConverter reads from JSON
        /// with a fallback to Development.
        /// </summary>
        public ProjectProfile DesignerType { get; set; }

        public ExpressionLanguage ExpressionLanguage { get; set; }

        public OutputType OutputType { get; set; }

        public bool SupportsPersistence { get; set; }

        public bool SeparateRuntimeDependencies { get; set; }

        public bool IncludeSources { get; set; }

        public bool RequiresUserInteraction { get; set; }

        public bool ReadyForPiP { get; set; }
        public bool StartsInPiP { get; set; }
        public bool IsPausable { get; set; }
        public bool IsAttended { get; set; }

        public bool AutoDispose { get; set; }

        public bool SaveToCloud { get; set; }

        /// <summary>
        /// None of these lists is created here, so each stays null until the caller assigns one.
        /// </summary>
        public List<ProjectFileInfo> FilesMetadata { get; set; }

        public List<EntryPoint> EntryPoints { get; set; }

        public List<ProjectEntitiesStoreData> EntitiesStores { get; set; }

        public bool IsTemplate { get; set; }

        public TargetFramework TargetFramework { get; set; }

        /// <summary>
        /// PackageIconUrl is a Uri, while AutomationHubIdeaUrl is a plain string that gets no
        /// format check.
        /// </summary>
        public Uri PackageIconUrl { get; set; }

        public string AutomationHubIdeaUrl { get; set; }

        public PipType PipType { get; set; }

        public string SourcePath { get; set; }
    }
}
