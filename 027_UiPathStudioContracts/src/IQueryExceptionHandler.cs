/*
 * Exposes whether the implementer is an exception handler.
 */
namespace UiPath.Studio.Contracts
{
    public interface IQueryExceptionHandler
    {
        bool IsExceptionHandler { get; }
    }
}
