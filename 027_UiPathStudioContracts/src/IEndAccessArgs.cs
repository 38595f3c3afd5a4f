/*
 * Holds optional arguments for ending access: a nullable access mode, a description and a refresh
 * flag.
 */
namespace UiPath.Studio.Contracts
{
    public interface IEndAccessArgs
    {
        AccessMode? AccessMode { get; }

        string Description { get; }

        bool RefreshStatus { get; }
    }
}
