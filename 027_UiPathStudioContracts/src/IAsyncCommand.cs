namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// A task-based command whose execute parameter is a <typeparamref name="TExecuteArgs"/>.
    /// </summary>
    public interface IAsyncCommand<TExecuteArgs> : IAsyncCommandBase
    {
    }
}
