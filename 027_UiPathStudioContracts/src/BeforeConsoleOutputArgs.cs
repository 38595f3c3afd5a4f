/*
 * Mutable console output text plus a Cancel flag, both settable by the receiver.
 */
namespace UiPath.Studio.Contracts;

public sealed class BeforeConsoleOutputArgs
{
    public bool Cancel { get; set; }
    public string Output { get; set; }
}
