/*
 * Reports which operations the application currently allows and notifies through
 * INotifyPropertyChanged. CanEditProject comes in a parameterless form and in one taking
 * EditProjectScopes flags; Shutdown returns a Task.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface IApplicationStateService : INotifyPropertyChanged
    {
        bool IsRestricted { get; }

        bool AllowEditOperations { get; }
        bool AllowFileOperations { get; }
        bool AllowProjectSessionOperations { get; }
        bool AllowSolutionSessionOperations { get; }

        bool HasActiveWorkspace { get; }

        bool CanEditProject();

        bool CanEditProject(EditProjectScopes editProjectScope);

        Task Shutdown();
    }
}
