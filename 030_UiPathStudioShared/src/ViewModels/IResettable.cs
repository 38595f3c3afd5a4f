/*
 * Single-method contract: implementers expose a parameterless Reset call.
 */
namespace UiPath.Studio.Shared.ViewModels
{
    public interface IResettable
    {
        void Reset();
    }
}
