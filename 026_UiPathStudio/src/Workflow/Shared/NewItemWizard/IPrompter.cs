using UiPath.Studio.Contracts;

namespace UiPath.Studio.Workflow.Shared.NewItemWizard
{
    /// <summary>
    /// Defines an interface for a prompter that is used to display the project template selection window
    /// </summary>
    public interface IProjectTemplatePrompt : IPrompter
    {
        /// <summary>
        /// Open the prompt window with the project template details
        /// </summary>
        /// <param name="projectTemplate">Project template item which</param>
        /// <returns>True if the user has selected the template, False otherwise</returns>
        bool Prompt(Workflow.Shared.Project.Templates.ProjectTemplate projectTemplate);
    }
    
    /// <summary>
    /// Defines an interface for a prompter that is used to display a custom window created for the selected project template selection window
    /// </summary>
    public interface ICustomProjectTemplatePrompt : IPrompter
    {
        /// <summary>
        /// Open a custom prompt window, for the selected project template
        /// </summary>
        /// <param name="projectTemplate">Project template item whose custom form needs to be shown</param>
        void Prompt(Workflow.Shared.Project.Templates.ProjectTemplate projectTemplate);
    }
}
