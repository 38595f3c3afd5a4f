using UiPath.Studio.Contracts;

namespace UiPath.Studio.Workflow.Shared.Validation.Interfaces;

/// <summary>
/// Service exposed by UiPath.Studio.Designers process.
/// Does not have a canonical instance.
/// Abstract version of IValidationService.
/// </summary>
public interface IDesignersErrorService
{
    /// <summary>
    /// Raised wih ErrorsChanged event each time UiPath.Studio.Designers raises or modifies errors.
    /// </summary>
    event EventHandler<ErrorsChangedEventArgs> ErrorsChanged;

    /// <summary>
    /// Messages are not completly overwritten each time ErrorsChanged event is raised. 
    /// The user can request them manually at any time.
    /// </summary>
    IEnumerable<ErrorSource> GetErrors(string filePath);
}

/// <summary>
/// Service exposed by shell. Eventually mimmicks IDesignersErrorService functionality.
/// </summary>
public interface IDesignersErrorShellEndpoint : IDesignersErrorService
{
    /// <summary>
    /// Used to raise the ErrorsChanged event across process boundaries.
    /// </summary>
    Task<bool> RaiseErrorsChanged(ErrorsChangedEventArgs errorsChangedEvent);

    Task<IEnumerable<ErrorSource>> GetErrorsAsync(string filePath);
}
