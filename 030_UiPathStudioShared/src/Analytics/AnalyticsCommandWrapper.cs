/*
 * Adds usage tracking to UI commands without replacing them. Each WithAnalytics overload attaches
 * a wrapper to the command's Executed event and returns the same command instance. On each run,
 * the wrapper turns the parameter into a string, through the caller's converter or the
 * privacy-aware default. It then picks a fixed or parameter-computed friendly name and passes
 * both, with the context and the command, to TrackActionWrapper. Overloads with fewer type
 * arguments forward to the two-argument versions, and non-generic commands use object for both.
 */
using System;
using UiPath.Shared;
using UiPath.Studio.Analytics.Contracts;
using UiPath.Studio.Contracts.MVVM.Commands;
using UiPath.Studio.Shared.MVVM.Commands;
using UiPath.Studio.Shared.MVVM.Commands.Interfaces;

namespace UiPath.Studio.Shared.Analytics
{
    public static class AnalyticsCommandExtensionMethods
    {
        public static Command<TExecuteParameter, TCanExecuteParameter> WithAnalytics<TExecuteParameter, TCanExecuteParameter>(
            this Command<TExecuteParameter, TCanExecuteParameter> originalCommand,
            string friendlyName,
            string context = null,
            bool trackParams = true,
            Func<TExecuteParameter, string> parameterConverter = null,
            IAnalyticsProvider analyticsProvider = null)
        {
            // Blank or whitespace-only names skip tracking and leave the command untouched.
            if (string.IsNullOrWhiteSpace(friendlyName))
            {
                return originalCommand;
            }

            // The wrapper is not stored, and the Executed subscription made in its constructor
            // keeps it alive as long as the command. The default provider is read once here, so a
            // later change to Resolver does not affect this command.
            var w = new AnalyticsCommandWrapper<TExecuteParameter, TCanExecuteParameter>(originalCommand)
            {
                AnalyticsProvider = analyticsProvider ?? AnalyticsClient.Instance,
                FriendlyName = friendlyName,
                Context = context,
                TrackParams = trackParams,
                ParameterConverter = parameterConverter
            };

            // The incoming instance is returned, not a new command.
            return originalCommand;
        }

        public static Command<TExecuteParameter> WithAnalytics<TExecuteParameter>(
            this Command<TExecuteParameter> originalCommand,
            string friendlyName,
            string context = null,
            bool trackParams = true,
            Func<TExecuteParameter, string> parameterConverter = null,
            IAnalyticsProvider analyticsProvider = null)
        {
            // Both type arguments are made equal, and the cast succeeds because the same instance
            // comes back.
            return originalCommand
                .WithAnalytics<TExecuteParameter, TExecuteParameter>(
                    friendlyName,
                    context,
                    trackParams,
                    parameterConverter,
                    analyticsProvider) as Command<TExecuteParameter>;
        }

        public static Command WithAnalytics(
            this Command originalCommand,
            string friendlyName,
            string context = null,
            bool trackParams = true,
            Func<string> parameterConverter = null,
            IAnalyticsProvider analyticsProvider = null)
        {
            // A parameterless converter is adapted into one that ignores the parameter. Null stays
            // null, so the privacy-aware default applies.
            return originalCommand.WithAnalytics<object, object>(
                friendlyName, 
                context,
                trackParams, 
                parameterConverter == null ? (Func<object, string>)null : obj => parameterConverter.Invoke(),
                analyticsProvider) as Command;
        }

        public static TaskCommand<TExecuteParameter, TCanExecuteParameter, ITaskProgressReport> WithAnalytics<TExecuteParameter, TCanExecuteParameter>(
            this TaskCommand<TExecuteParameter, TCanExecuteParameter, ITaskProgressReport> originalCommand,
            string friendlyName,
            string context = null,
            bool trackParams = true,
            Func<TExecuteParameter, string> parameterConverter = null,
            IAnalyticsProvider analyticsProvider = null)
            where TExecuteParameter : class
        {
            // Unlike the Command overload, only null or empty names are rejected here, so a
            // whitespace-only name is still tracked.
            if (string.IsNullOrEmpty(friendlyName))
            {
                return originalCommand;
            }

            // Any failure while wrapping, such as resolving the default provider, is traced, and
            // the command is returned without tracking.
            try
            {
                var w = new AnalyticsCommandWrapper<TExecuteParameter, TCanExecuteParameter>(originalCommand)
                {
                    AnalyticsProvider = analyticsProvider ?? AnalyticsClient.Instance,
                    FriendlyName = friendlyName,
                    Context = context,
                    TrackParams = trackParams,
                    ParameterConverter = parameterConverter
                };
            }
            catch (Exception e)
            {
                e.Trace();
            }

            return originalCommand;
        }

        public static TaskCommand<TExecuteParameter, TCanExecuteParameter, ITaskProgressReport> WithAnalytics<TExecuteParameter, TCanExecuteParameter>(
            this TaskCommand<TExecuteParameter, TCanExecuteParameter, ITaskProgressReport> originalCommand,
            Func<TExecuteParameter, string> friendlyNameFunc,
            string context = null,
            bool trackParams = true,
            Func<TExecuteParameter, string> parameterConverter = null,
            IAnalyticsProvider analyticsProvider = null)
            where TExecuteParameter : class
        {
            // Without a name function there is nothing to name the action by, so the command is
            // returned untracked.
            if (friendlyNameFunc == null)
            {
                return originalCommand;
            }

            try
            {
                // FriendlyName stays null here, so Command_Executed computes the name from each
                // run's parameter.
                var w = new AnalyticsCommandWrapper<TExecuteParameter, TCanExecuteParameter>(originalCommand)
                {
                    AnalyticsProvider = analyticsProvider ?? AnalyticsClient.Instance,
                    FriendlyNameFunc = friendlyNameFunc,
                    Context = context,
                    TrackParams = trackParams,
                    ParameterConverter = parameterConverter
                };
            }
            catch (Exception ex)
            {
                ex.Trace();   
            }

            return originalCommand;
        }

        public static TaskCommand<TExecuteParameter> WithAnalytics<TExecuteParameter>(
            this TaskCommand<TExecuteParameter> originalCommand,
            string friendlyName,
            string context = null,
            bool trackParams = true,
            Func<TExecuteParameter, string> parameterConverter = null,
            IAnalyticsProvider analyticsProvider = null)
            where TExecuteParameter : class
        {
            // Forwards with equal type arguments, and the cast returns the incoming instance.
            return originalCommand
                .WithAnalytics<TExecuteParameter, TExecuteParameter>(
                    friendlyName,
                    context,
                    trackParams,
                    parameterConverter,
                    analyticsProvider) as TaskCommand<TExecuteParameter>;
        }

        public static TaskCommand<TExecuteParameter> WithAnalytics<TExecuteParameter>(
            this TaskCommand<TExecuteParameter> originalCommand,
            Func<TExecuteParameter, string> friendlyNameFunc,
            string context = null,
            bool trackParams = true,
            Func<TExecuteParameter, string> parameterConverter = null,
            IAnalyticsProvider analyticsProvider = null)
            where TExecuteParameter : class
        {
            // Forwards the name-function variant in the same way.
            return originalCommand
                .WithAnalytics<TExecuteParameter, TExecuteParameter>(
                    friendlyNameFunc,
                    context,
                    trackParams,
                    parameterConverter,
                    analyticsProvider) as TaskCommand<TExecuteParameter>;
        }

        public static TaskCommand WithAnalytics(
            this TaskCommand originalCommand,
            string friendlyName,
            string context = null,
            bool trackParams = true,
            Func<string> parameterConverter = null,
            IAnalyticsProvider analyticsProvider = null)
        {
            // Uses the same parameterless-converter adaptation as the non-generic Command
            // overload.
            return originalCommand.WithAnalytics<object, object>(
                friendlyName,
                context,
                trackParams,
                parameterConverter == null ? (Func<object, string>)null : (obj) => parameterConverter.Invoke(),
                analyticsProvider) as TaskCommand;
        }
    }

    /// <summary>
    /// Hooks a command's Executed event and reports each run, using settings assigned through its
    /// properties after construction.
    /// </summary>
    internal class AnalyticsCommandWrapper<TExecuteParameter, TCanExecuteParameter>
    {
        private readonly Command<TExecuteParameter, TCanExecuteParameter> _command;

        public AnalyticsCommandWrapper(Command<TExecuteParameter, TCanExecuteParameter> sourceCommand)
        {
            // A null command leaves the wrapper unhooked, so it never reports anything.
            if (sourceCommand == null)
            {
                return;
            }

            _command = sourceCommand;
            _command.Executed += Command_Executed;
        }

        /// <summary>
        /// Example: with TrackParams true and no converter, the parameter goes through
        /// GetPrivacyAwareValue. With TrackParams false, null is reported as the parameter.
        /// </summary>
        private void Command_Executed(object sender, CommandExecutedEventArgs e)
        {
            try
            {
                string actionParameter = null;
                if (TrackParams)
                {
                    if (ParameterConverter != null)
                    {
                        try
                        {
                            // A parameter of another type, or a null one, reaches the converter as
                            // default. A converter exception is traced and leaves the parameter
                            // null, but the run is still reported.
                            actionParameter = ParameterConverter(
                                e.CommandParameter is TExecuteParameter 
                                    ? (TExecuteParameter)e.CommandParameter
                                    : default);
                        }
                        catch (Exception ex)
                        {
                            ex.Trace();
                        }
                    }
                    else
                    {
                        actionParameter = e.CommandParameter.GetPrivacyAwareValue();
                    }
                }

                // A fixed name takes precedence. Otherwise the parameter is cast directly, so a
                // parameter of the wrong type throws, is caught below, and that run goes
                // unreported.
                var friendlyName = FriendlyName ?? FriendlyNameFunc((TExecuteParameter)e.CommandParameter);
                // With no provider, the run goes unreported without error.
                AnalyticsProvider?.TrackActionWrapper(friendlyName, actionParameter, Context, _command);
            }
            catch (Exception exception)
            {
                // Tracking failures are traced so they do not propagate out of the Executed
                // handler.
                exception.Trace();
            }
        }

        /// <summary>
        /// Set at wrapping time from the argument or from AnalyticsClient.Instance, and may be
        /// null.
        /// </summary>
        public IAnalyticsProvider AnalyticsProvider { get; set; }

        public string FriendlyName { get; set; }

        public Func<TExecuteParameter, string> FriendlyNameFunc { get; set; }

        public string Context { get; set; }

        /// <summary>
        /// When false, no parameter value is computed.
        /// </summary>
        public bool TrackParams { get; set; }

        /// <summary>
        /// Optional, and when set it replaces the privacy-aware default conversion.
        /// </summary>
        public Func<TExecuteParameter, string> ParameterConverter { get; set; }
    }
}
