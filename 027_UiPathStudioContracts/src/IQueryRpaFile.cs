/*
 * Exposes whether the implementer is an RPA file.
 */
namespace UiPath.Studio.Contracts
{
    public interface IQueryRpaFile
    {
        bool IsRpa { get; }
    }
}
