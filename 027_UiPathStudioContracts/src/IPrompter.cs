namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// A prompt that a promptable item (a template, say) recognises and hands itself to.
    /// </summary>
    public interface IPrompter
    {
    }
}
