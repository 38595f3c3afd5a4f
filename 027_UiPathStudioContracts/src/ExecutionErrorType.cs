/*
 * Three execution error kinds: validation, failure to start, or a runtime error.
 */
namespace UiPath.Studio.Contracts
{
    public enum ExecutionErrorType
    {
        ValidationError,
        UnableToStartExecution,
        RuntimeError
    }
}
