using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Shared;

namespace UiPath.Studio.Contracts.Project
{
  public interface IProjectInfo
  {
    /// <summary>
    /// Gets the project directory path
    /// </summary>
    string ProjectDirectory { get; }

    /// <summary>
    /// Gets the project profile
    /// </summary>
    ProjectProfile ProjectProfile { get; }

    /// <summary>
    /// Gets the language of the project
    /// </summary>
    ExpressionLanguage ExpressionLanguage { get; }

    TargetFramework TargetFramework { get; }
  }
}
