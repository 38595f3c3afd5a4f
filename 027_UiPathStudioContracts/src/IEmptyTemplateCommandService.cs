/*
 * Keeps the commands offered for the empty template: ordinary ones in an observable collection and
 * one main command. Each is registered with a description and a display priority that defaults to
 * Normal, and is unregistered by passing the same command instance.
 */
using System.Collections.ObjectModel;

namespace UiPath.Studio.Contracts
{
    public interface IEmptyTemplateCommandService
    {
        void RegisterCommand(string commandDescription, ICommandBase command, DisplayPriority displayPriority = DisplayPriority.Normal);

        void UnregisterCommand(ICommandBase command);

        void RegisterMainCommand(string commandDescription, ICommandBase command, DisplayPriority displayPriority = DisplayPriority.Normal);

        void UnregisterMainCommand(ICommandBase command);
        
        ObservableCollection<EmptyTemplateCommand> EmptyTemplateCommands { get; }

        EmptyTemplateCommand MainEmptyTemplateCommand { get; }
    }
}
