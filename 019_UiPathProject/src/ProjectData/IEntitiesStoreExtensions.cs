/*
 * Counts an entities store as valid only when it is non-null and none of its four string fields is
 * null or empty.
 */
namespace UiPath.Project.ProjectData
{
	public static class IEntitiesStoreExtensions
	{
		public static bool IsValid(this IEntitiesStore store)
		{
			return store != null &&
				!string.IsNullOrEmpty(store.ServiceDocument) &&
				!string.IsNullOrEmpty(store.Namespace) &&
				!string.IsNullOrEmpty(store.UniqueReference) &&
				!string.IsNullOrEmpty(store.DataPath);
		}
	}
}
