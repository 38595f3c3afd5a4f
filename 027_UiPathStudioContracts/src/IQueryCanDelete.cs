/*
 * Delete checks, either on the implementer itself or for a given item of type T.
 */
namespace UiPath.Studio.Contracts
{
	public interface IQueryCanDelete
	{
		bool CanDelete();
	}

	public interface IQueryCanDelete<in T>
	{
		bool CanDelete(T item);
	}
}
