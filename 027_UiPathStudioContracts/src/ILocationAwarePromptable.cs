/*
 * A promptable object with a settable location string.
 */
namespace UiPath.Studio.Contracts
{
	public interface ILocationAwarePromptable : IPromptable
	{
		string Location { get; set; }
	}
}
