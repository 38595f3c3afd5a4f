/*
 * Open options for projects: skip validation, a new-project flag and the source template.
 */
namespace UiPath.Studio.Contracts
{
    public interface IProjectOpenOptions : IOpenOptions
    {
        bool SkipValidation { get; }

        bool IsNewProject { get; }

        IProjectTemplate Template { get; }
    }
}
