/*
 * Is itself an errors service and error navigator, and accepts registrations of further ones of
 * each kind.
 */
namespace UiPath.Studio.Contracts
{
    public interface IErrorsServicesRepository : IErrorsService, IErrorNavigatorService
    {
        void RegisterErrorNavigator(IErrorNavigatorService errorNavigatorService);
        void RegisterErrorsService(IErrorsService errorsService);
    }
}
