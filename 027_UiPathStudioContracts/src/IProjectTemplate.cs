/*
 * Describes a cloneable project template: its source, expression language, target framework,
 * output type and profile, runtime traits such as PiP, pausing and attended use, and settings for
 * creating it inside a solution.
 */
using UiPath.Project.ProjectData;
using UiPath.Studio.Contracts.Interfaces;

namespace UiPath.Studio.Contracts
{
    public interface IProjectTemplate : ITemplate, ICloneable<IProjectTemplate>, UiPath.Studio.Contracts.Features.IFeatureAware
    {
        bool IsBlank { get; }

        bool IsUserDefined { get; }

        bool IsDestinationReadOnly { get; set; }

        bool IsTemplate { get; set; }

        /// <summary>
        /// Nullable, so a template may report no TemplateSource at all.
        /// </summary>
        TemplateSource? Source { get; }

        UiPath.Project.ExpressionLanguage ExpressionLanguage { get; }

        UiPath.Shared.TargetFramework TargetFramework { get; }

        string DefaultName { get; set; }

        bool SupportsPersistence { get; }

        bool RequiresUserInteraction { get; }

        bool ReadyForPiP { get; }

        bool StartsInPiP { get; }

        bool IsPausable { get; }

        bool IsAttended { get; }

        bool AutoDispose { get; }

        bool SaveToCloud { get; }

        string SourceFolderName { get; }

        OutputType OutputType { get; set; }

        ProjectProfile ProjectProfile { get; set; }

        System.Uri PackageIconUrl { get; set; }

        string KeyTipAccessText { get; set; }

        string AutomationHubIdeaUrl { get; set; }

        /// <summary>
        /// CreateInSolution, SolutionName and SolutionLocation are all settable and together make
        /// up the solution-creation inputs.
        /// </summary>
        bool CreateInSolution { get; set; }

        string SolutionName { get; set; }

        string SolutionLocation { get; set; }
    }
}
