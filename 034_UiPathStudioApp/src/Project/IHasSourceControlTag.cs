/*
 * Carries a settable source control string for the implementing object.
 */
namespace UiPath.Studio.App.Project;

public interface IHasSourceControlTag
{
    string SourceControl { get; set; }
}
