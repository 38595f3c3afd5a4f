/*
 * Forwards entries to a LogManager target found by name, dropping them while none is registered.
 */
namespace UiPath.Studio.Shared.Logging
{
    internal class TargetLogger : ILogger
    {
        private readonly string _targetName;
        private ILogTarget _logTarget;
        public TargetLogger(string targetName)
        {
            _targetName = targetName;
        }

        public void Log(ILogEntry entry)
        {
            GetLogTarget()?.Log(entry);
        }

        /// <summary>
        /// Only a found target is cached, so a later removal or replacement is not seen.
        /// </summary>
        private ILogTarget GetLogTarget() => _logTarget ?? (_logTarget = LogManager.FindTargetByName(_targetName));
    }
}
