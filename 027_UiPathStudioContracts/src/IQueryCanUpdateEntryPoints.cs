/*
 * Reports whether entry points may be updated.
 */
namespace UiPath.Studio.Contracts
{
    public interface IQueryCanUpdateEntryPoints
    {
        bool CanUpdateEntryPoints();
	}
}
