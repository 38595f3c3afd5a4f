using UiPath.Studio.Contracts.Governance;

namespace UiPath.Studio.SourceControl.Contracts.Services
{
    /// <summary>
    /// The source-control settings that governance policies decide.
    /// </summary>
    public interface ISourceControlGovernanceService
    {
        /// <summary>
        /// Whether a package carries the source-control information (repository, branch, commit) of its project.
        /// </summary>
        IGovernedValue<bool> PublishSourceControlInfo { get; }
    }
}
