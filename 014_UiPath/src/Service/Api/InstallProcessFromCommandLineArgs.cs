/*
 * Client-process message carrying a process name and a folder path, both set once by the
 * constructor and read-only afterwards.
 */
namespace UiPath.Service.Api;

public sealed class InstallProcessFromCommandLineArgs : ClientProcessMessage
{
    public string ProcessName { get; }
    public string FolderPath { get; }
    
    public InstallProcessFromCommandLineArgs(string processName, string folderPath)
    {
        ProcessName = processName;
        FolderPath = folderPath;
    }
}
