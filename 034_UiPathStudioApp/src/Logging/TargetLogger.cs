/*
 * Logger that forwards entries to the ILogTarget registered in LogManager under its name. Once the
 * target is found it is cached; until then, entries are discarded and the lookup repeats on every
 * call.
 */
using UiPath.Studio.Contracts.Logs;

namespace UiPath.Studio.App.Logging
{
    internal sealed class TargetLogger : ILogger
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

        private ILogTarget GetLogTarget()
        {
            return _logTarget ?? (_logTarget = LogManager.FindTargetByName(_targetName));
        }
    }
}
