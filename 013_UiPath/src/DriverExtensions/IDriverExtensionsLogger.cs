/*
 * Minimal sink that takes one preformatted text message per call.
 */
namespace UiPath.DriverExtensions
{
    public interface IDriverExtensionsLogger
    {
        void Log(string message);
    }
}
