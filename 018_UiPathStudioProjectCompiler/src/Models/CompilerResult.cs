/*
 * Outcome of a compile, usable directly as a bool.
 */
namespace UiPath.Studio.ProjectCompiler.Models;

public sealed class CompilerResult
{
    public bool Success { get; init; }
    public Exception Exception { get; init; }

    public IEnumerable<string> CompilerErrors { get; set; }

    /// <summary>
    /// Converting a null result throws, since Success is read unconditionally.
    /// </summary>
    public static implicit operator bool(CompilerResult result) => result.Success;
}
