/*
 * Holds the process-wide analytics provider and resolves it from Resolver the first time Instance
 * is read, so Resolver must be set first. Assigning Resolver clears the cached provider so that
 * the next read resolves it again.
 */
using UiPath.Studio.Analytics.Contracts;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Shared.Analytics
{
    public static class AnalyticsClient
    {
        private static IAnalyticsProvider _instance;

        private static IServiceResolver _resolver;

        public static IAnalyticsProvider Instance => _instance ?? (_instance = _resolver.ResolveAnalyticsProvider());

        public static IServiceResolver Resolver
        {
            get => _resolver;

            set
            {
                _resolver = value;
                _instance = null;
            }
        }
    }
}
