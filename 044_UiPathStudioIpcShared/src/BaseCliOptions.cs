using CommandLine;

namespace UiPath.Studio.Ipc.Shared;

/// <summary>
/// What every program started over IPC reads from its command line: the pipe to serve on and the
/// culture to answer in.
/// </summary>
public abstract class BaseCliOptions
{
    [Option('e', "endpoint", Required = true, HelpText = "The name of the IPC pipe to serve on")]
    public string Endpoint { get; set; }

    [Option('c', "culture", Required = false, HelpText = "The UI culture of the messages")]
    public string Culture { get; set; }
}
