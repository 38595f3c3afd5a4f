/*
 * Reports a generated project file's path, write flags and optional edit-deny reason.
 */
namespace UiPath.Studio.Contracts;

public sealed record GenerateProjectFileResult(string FilePath, bool NewContentWritten = false, bool FileCreatedNew = false, string EditDenyReason = null);
