/*
 * Extension methods that turn a named user action into an Interaction_ActionPerformed event and
 * supply fallbacks when no analytics provider is available. TrackActionWrapper and TrackAction
 * both funnel into TrackActionAsync, which builds the property dictionary and never lets an
 * exception escape. EnsureNotNull and ResolveAnalyticsProvider swap a missing provider for a
 * DummyTelemetryProvider. NewDialogTrackingScope starts a dialog timing scope that reports when
 * disposed.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using UiPath.Shared;
using UiPath.Studio.Analytics.Contracts;
using UiPath.Studio.Contracts;
using UiPath.Studio.Shared.Analytics.Contracts;

namespace UiPath.Studio.Shared.Analytics
{
    public static class AnalyticsExtensionMethods
    {
        /// <summary>
        /// Awaitable form for callers that don't need the result; a null provider gives an already
        /// completed task instead of throwing.
        /// </summary>
        public static async Task TrackActionWrapper(this IAnalyticsProvider analytics,
            string actionName,
            string args = null,
            string context = null,
            object associatedObject = null) =>
            await (analytics?.TrackActionAsync(actionName, args, context, associatedObject) ?? Task.CompletedTask);

        /// <summary>
        /// Returns false for a null action name, a null provider or any exception; otherwise it
        /// returns the provider's own TrackEvent result.
        /// </summary>
        public static async Task<bool> TrackActionAsync(this IAnalyticsProvider analytics,
            string actionName,
            string args = null,
            string context = null,
            object associatedObject = null)
        {
            try
            {
                if (actionName == null || analytics == null)
                    return false;

                AnalyticsPropertiesDictionary analyticsProperties = new AnalyticsPropertiesDictionary();

                analyticsProperties[AnalyticsEventsProperties.ActionName] = actionName;
                // Args and context are added only when non-null, so the event carries one to three
                // properties.
                if (args != null)
                    analyticsProperties[AnalyticsEventsProperties.ActionArgs] = args;
                if (context != null)
                    analyticsProperties[AnalyticsEventsProperties.ActionContext] = context;
                Trace.WriteLine("Analytics =>  Action:" + actionName +
                                " Args: " + args + " Context:" + context);
                return await analytics.TrackEvent(AnalyticsEvents.Interaction_ActionPerformed, analyticsProperties);
            }
            catch (Exception ex)
            {
                ex.Trace();
                return false;
            }
        }

        /// <summary>
        /// Fire-and-forget: this returns before the event is sent. Because TrackActionAsync catches
        /// every exception, the discarded task cannot fault.
        /// </summary>
        public static void TrackAction(this IAnalyticsProvider analytics,
            string actionName,
            string args = null,
            string context = null,
            object associatedObject = null)
        {
            TrackActionAsync(analytics, actionName, args, context, associatedObject);
        }

        public static IAnalyticsProvider EnsureNotNull(this IAnalyticsProvider provider)
        {
            return provider ?? new DummyTelemetryProvider();
        }

        internal static IAnalyticsProvider ResolveAnalyticsProvider(this IServiceResolver resolver)
        {
            try
            {
                // A null resolver, a null resolution and a thrown exception all give a
                // DummyTelemetryProvider, so callers never get null.
                return resolver?.ResolveType<IAnalyticsProvider>() ?? new DummyTelemetryProvider();
            }
            catch (Exception exception)
            {
                exception.Trace();
                return new DummyTelemetryProvider();
            }
        }

        /// <summary>
        /// Wrap the dialog's lifetime in a using block and set Result before it ends, because
        /// disposal is what sends the events.
        /// </summary>
        public static DialogTrackingScope NewDialogTrackingScope(this IAnalyticsProvider provider, string dialogFriendlyName)
        {
            return new DialogTrackingScope(provider, dialogFriendlyName);
        }
    }
}
