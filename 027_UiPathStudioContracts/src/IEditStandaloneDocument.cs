/*
 * Adds a setter for the standalone flag exposed by IQueryStandaloneDocument.
 */
namespace UiPath.Studio.Contracts
{
	public interface IEditStandaloneDocument : IQueryStandaloneDocument
	{
		void SetIsStandalone(bool isStandalone);
	}
}
