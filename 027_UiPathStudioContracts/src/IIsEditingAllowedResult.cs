/*
 * Holds the result of an editing check: whether editing is allowed, a reason, and a begin-edit
 * control description.
 */
namespace UiPath.Studio.Contracts
{
    public interface IIsEditingAllowedResult
    {
        bool IsEditingAllowed { get; }

        string Reason { get; }

        ActionControlDescription BeginEditControlDescription { get; }
    }
}
