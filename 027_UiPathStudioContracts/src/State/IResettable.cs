namespace UiPath.Studio.Contracts.State
{
    /// <summary>
    /// An object that exposes capabilities to reset its state.
    /// </summary>
    public interface IResettable
    {
        void Reset();
    }
}
