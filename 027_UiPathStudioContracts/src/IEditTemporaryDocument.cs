/*
 * Adds a setter for the temporary flag exposed by IQueryTemporaryDocument.
 */
namespace UiPath.Studio.Contracts
{
	public interface IEditTemporaryDocument : IQueryTemporaryDocument
	{
		void SetIsTemporary(bool isTemporary);
	}
}
