using System.IO.Abstractions;

namespace UiPath.Studio.Workflow.Shared.Utilities;

public static class WorkflowNameGenerator
{
    private static Random _random = new();

    // Random is not thread safe, use lock
    private static object _lock = new();

    // Helper method that generates a random file name
    public static string Generate(
        IFileSystem fileSystem,
        string basePath,
        string fileNameFormat)
    {
        // generate a random name, and in case another file with that name already exists, we generate another one
        // with a limit of 100 attempts, if we reach that limit an empty string is returned
        var maxNumberOfAttempts = 100;

        var nameTemplate = "{0}.xaml";
        string fileName;
        do
        {
            lock (_lock)
            {
                // random num format will return a 6 digit formatted number range [000000 - 999999]
                fileName = string.Format(fileNameFormat, _random.Next(1000000).ToString().PadLeft(6, '0'));
            }

            maxNumberOfAttempts--;
        } while (maxNumberOfAttempts > 0 && fileSystem.File.Exists(fileSystem.Path.Combine(basePath, string.Format(nameTemplate, fileName))));

        return maxNumberOfAttempts is > 0 ? fileName : string.Empty;
    }
}
