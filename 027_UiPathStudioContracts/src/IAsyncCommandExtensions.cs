using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public static class IAsyncCommandExtensions
    {
        /// <summary>
        /// Get the task resulting from <see cref="ICommand.Execute"/>
        /// </summary>
        public static async Task ExecuteAsync<ExecuteArgs>(this IAsyncCommand<ExecuteArgs> command, ExecuteArgs args)
            where ExecuteArgs : class
        {
            command.Execute(args);
            await command.Task;
        }

        /// <summary>
        /// Get the task resulting from <see cref="ICommand.Execute"/>
        /// </summary>
        public static async Task ExecuteAsync(this IAsyncCommand<object> command)
        {
            command.Execute();
            await command.Task;
        }
        
        /// <summary>
        /// Get the task resulting from <see cref="ICommand.Execute"/>
        /// </summary>
        public static async Task ExecuteAsync(this IAsyncCommandBase command)
        {
            command.Execute();
            await command.Task;
        }
        
        /// <summary>
        /// Get the task resulting from <see cref="ICommand.Execute"/>
        /// </summary>
        public static async Task ExecuteAsync(this IAsyncCommandBase command, object parameter)
        {
            command.Execute(parameter);
            await command.Task;
        }
    }
}
