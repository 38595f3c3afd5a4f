/*
 * Prompter for a project template; unlike IProjectTemplatePrompt, its Prompt does not report
 * whether a dialog was shown.
 */
using UiPath.Studio.Contracts;
using UiPath.Studio.Plugin.Workflow.Shared.Project.Templates;

namespace UiPath.Studio.Plugin.Workflow.Shared.NewItemWizard
{
    public interface ICustomProjectTemplatePrompt : IPrompter
    {
        void Prompt(ProjectTemplate projectTemplate);
    }
}
