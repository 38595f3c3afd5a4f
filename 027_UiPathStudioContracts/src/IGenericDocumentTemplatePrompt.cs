/*
 * A prompter given a generic document template, returning a bool outcome.
 */
namespace UiPath.Studio.Contracts
{
	public interface IGenericDocumentTemplatePrompt : IPrompter
	{
		bool Prompt(IGenericDocumentTemplate documentTemplate);
	}
}
