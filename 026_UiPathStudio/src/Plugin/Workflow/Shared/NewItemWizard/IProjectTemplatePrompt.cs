using UiPath.Studio.Contracts;
using UiPath.Studio.Plugin.Workflow.Shared.Project.Templates;

namespace UiPath.Studio.Plugin.Workflow.Shared.NewItemWizard
{
    /// <summary>
    /// Interface used for prompting when a new project is opened using a project template.
    /// </summary>
    public interface IProjectTemplatePrompt : IPrompter
    {
        /// <summary>
        /// Displays a prompting dialog for a given project template.
        /// </summary>
        /// <param name="projectTemplate">The project template for which the dialog is shown.</param>
        /// <returns>Returns a value indicating whether the prompting was performed (dialog was shown).</returns>
        bool Prompt(ProjectTemplate projectTemplate);
    }
}
