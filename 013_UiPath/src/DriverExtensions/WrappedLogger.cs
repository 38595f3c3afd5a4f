/*
 * Adds a prefix to every log message and forwards it to the supplied logger, or to the shared
 * static log at Info level when none was given.
 */
using UiPath.Driver.Logging.Shared;

namespace UiPath.DriverExtensions
{
    internal class WrappedLogger : IDriverExtensionsLogger
    {
        public const string DefaultLogPrefix = "UiPath.DriverExtensions: ";
        private IDriverExtensionsLogger _loggerToWrap;
        private string _logPrefix;

        public WrappedLogger(IDriverExtensionsLogger loggerToWrap, string logPrefix = DefaultLogPrefix)
        {
            _loggerToWrap = loggerToWrap;
            _logPrefix = logPrefix;
        }

        public void Log(string message)
        {
            // Example: with the default prefix, "started" becomes "UiPath.DriverExtensions:
            // started".
            var finalMessage = _logPrefix + message;

            if (_loggerToWrap != null)
            {
                _loggerToWrap.Log(finalMessage);
                return;
            }

            UiPath.Driver.Logging.Shared.Log.Info(finalMessage);
        }
    }
}
