/*
 * Reads and writes text files by path.
 */
namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

public interface ICodedWorkflowFileService
{
    /// <summary>
    /// throwOnError defaults to false.
    /// </summary>
    string ReadFile(string path, bool throwOnError = false);

    void WriteFile(string path, string content);

    /// <summary>
    /// Try pattern: the return value tells whether result was filled.
    /// </summary>
    bool TryReadFile(string path, out string result);
}
