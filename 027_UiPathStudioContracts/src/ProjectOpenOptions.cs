/*
 * Project open options that add init-only validation-skip, new-project and template values; the
 * read-only flag goes to the base.
 */
namespace UiPath.Studio.Contracts;

public class ProjectOpenOptions : OpenOptions, IProjectOpenOptions
{
    public bool SkipValidation { get; init; }
    public bool IsNewProject { get; init; }
    public IProjectTemplate Template { get; init; }

    public ProjectOpenOptions(bool isReadOnly = false) : base(isReadOnly)
    {
    }
}
