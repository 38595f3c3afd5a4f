/*
 * Sealed serializable exception with parameterless, message, and message-plus-inner constructors.
 */
namespace UiPath.Studio.ProjectCompiler.Models;

[Serializable]
public sealed class CompilerNotFoundException : Exception
{
    public CompilerNotFoundException() { }

    public CompilerNotFoundException(string message) : base(message) { }

    public CompilerNotFoundException(string message, Exception inner) : base(message, inner) { }
}
