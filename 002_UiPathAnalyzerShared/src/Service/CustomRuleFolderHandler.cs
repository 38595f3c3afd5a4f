/*
 * Chooses the custom rules folder, preferring a target-framework subfolder when one exists.
 */
using System.IO.Abstractions;

namespace UiPath.Analyzer.Shared.Service;

public static class CustomRuleFolderHandler
{
    public static string GetCustomRuleFolder(IFileSystem fileSystem, string customRulesFolder,
        string targetFramework)
    {
        if (string.IsNullOrEmpty(targetFramework))
        {
            return customRulesFolder;
        }

        // Example: Path.Combine("Rules", "net6.0") is returned if that directory exists, otherwise
        // "Rules". An empty or null framework skips the check.
        var customRulesFolderWithSubDir = fileSystem.Path.Combine(customRulesFolder, targetFramework);
        return fileSystem.Directory.Exists(customRulesFolderWithSubDir)
            ? customRulesFolderWithSubDir
            : customRulesFolder;
    }
}
