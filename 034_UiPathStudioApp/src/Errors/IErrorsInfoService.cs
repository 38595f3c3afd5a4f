/*
 * Exposes the current number of errors as a read-only integer.
 */
namespace UiPath.Studio.App.Errors;

public interface IErrorsInfoService
{
    int ErrorsCount { get; }
}
