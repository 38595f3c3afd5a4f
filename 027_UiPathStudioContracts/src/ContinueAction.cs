/*
 * Three ways to proceed: plain continue, retry, or ignore.
 */
namespace UiPath.Studio.Contracts
{
    public enum ContinueAction
    {
        Continue,
        Retry,
        Ignore
    }
}
