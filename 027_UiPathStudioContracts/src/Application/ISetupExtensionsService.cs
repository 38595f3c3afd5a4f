/*
 * Declares an asynchronous install request for one DriverExtension value, yielding a bool.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.Application
{
    public interface ISetupExtensionsService
    {
        Task<bool> InstallDriverExtension(DriverExtension extension);
    }
}
