/*
 * Adds logging to a service collection and then the IPC services. It returns whatever AddIpc
 * returns, so calls can keep chaining.
 */
using System.Diagnostics;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using UiPath.Shared.EnumerableExtensions;

namespace UiPath.Ipc
{
    public static class IpcHelpers
    {
        #region Public Methods
        public static IServiceCollection AddIpcWithLogging(this IServiceCollection services, bool logToConsole = false)
        {
            services.AddLogging(builder =>
            {
                if (logToConsole)
                {
                    builder.AddConsole();
                }

                // Each trace listener except the default one gets a trace source named after it,
                // with a switch that passes all levels, so log output also reaches it.
                Trace.Listeners.Cast<TraceListener>()
                    .Where(l => !(l is DefaultTraceListener))
                    .ForEach(l => builder.AddTraceSource(new SourceSwitch(l.Name, "All"), l));
            });
            return services.AddIpc();
        }
        #endregion
    }
}
