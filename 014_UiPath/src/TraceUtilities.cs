/*
 * Registers logging so that category names can be rewritten by rules, every log goes to the
 * process's trace listeners, and low-level IPC transport logs are dropped unless a verbose switch
 * is set in the environment. EnsureSingleNamedConfiguration guards each setup step with a marker
 * singleton, so repeated calls configure only once. ConfigureLoggerCategory and
 * ConfigureLoggerCategoryForNamespace register ILoggerCategoryRule instances, which
 * RobotLoggerFactory applies when it creates loggers. ForwardLoggingToTrace is what swaps in that
 * factory, so the rules depend on it, and FilterIpcLogs matches the shortened names those rules
 * produce.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Logging;
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using UiPath.Robot.Core;
using UiPath.Service.Api;
using UiPath.Shared;
using UiPath.Shared.EnumerableExtensions;

namespace UiPath;

/// <summary>
/// Utilities for logging and tracing.
/// </summary>
public static class TraceUtilities
{
    public const string UiPathVerboseIpcLoggingEnvVarName = "UIPATH_VERBOSE_IPC_LOGGING";
    private const string IpcCategPrefixFull = "UiPath.Ipc.";
    private const string IpcCategPrefixShort = "Ipc.";

    /// <summary>
    /// Ensures that configuration changes are applied only once on the object.
    /// Configuration should be attached to an Id that is unique to that namespace,
    /// notifying the consumers that if the service already contains configuration from that uniqueId,
    /// it will not be overwritten or extended again.
    /// </summary>
    /// <param name="configurationName">Pass <c>ClassName.MethodName</c> in case the place you call this does not identify the feature (e.g. you call this method from a helper method).</param>
    public static IServiceCollection EnsureSingleNamedConfiguration(
        this IServiceCollection services,
        Func<IServiceCollection, IServiceCollection> configure,
        [CallerMemberName] string configurationName = null)
    {
        if (configurationName == null)
        {
            throw new ArgumentNullException(nameof(configurationName));
        }

        var marker = new NamedConfigurationMarker(configurationName);
        // Markers are records, so equality is by Name: a second call with the same
        // configurationName finds the earlier instance and skips configure. Descriptors registered
        // by type or by factory have a null ImplementationInstance and never match.
        if (services.Any(s => marker.Equals(s.ImplementationInstance)))
        {
            // already configured
            return services;
        }

        services.AddSingleton(marker);
        configure(services);

        return services;
    }

    /// <summary>
    /// Allows translating log category names when the <see cref="ILoggerFactory"/> is used.
    /// </summary>
    /// <remarks>
    ///  Should be used with <see cref="EnsureSingleNamedConfiguration"/> to ensure the rules have been applied only once.
    /// </remarks>
    public static IServiceCollection ConfigureLoggerCategory(
        this IServiceCollection services,
        params Func<string, string>[] rules)
    {
        foreach (var rule in rules)
        {
            // Each rule becomes its own singleton, and RobotLoggerFactory receives them in
            // registration order. Calling this twice registers the same rules twice.
            services.AddSingleton<ILoggerCategoryRule>(
                new AggregateTranslationLoggerRule(rule));
        }

        return services;
    }

    /// <summary>
    /// Allows translating log category names when the <see cref="ILoggerFactory"/> is used,
    /// by replacing the namespace of categories that start with the given prefix with the category prefix.
    /// </summary>
    /// <example>
    /// <c>UiPath.Ipc.FancyClass</c> will become <c>Ipc.FancyClass</c>
    /// </example>
    public static IServiceCollection ConfigureLoggerCategoryForNamespace(
        this IServiceCollection services,
        string namespacePrefix,
        string categoryPrefix)
    {
        var rules = new Func<string, string>(
        initialCategory =>
        {
            if (initialCategory.StartsWithOrdinal(namespacePrefix))
            {
                // Only the last dot-separated segment is kept. With namespacePrefix "A.B." and
                // categoryPrefix "C.", both "A.B.Widget" and "A.B.Sub.Widget" become "C.Widget".
                var typewithoutNamespace = initialCategory.Split('.').Last();
                return $"{categoryPrefix}{typewithoutNamespace}";
            }

            // An unchanged name tells RobotLoggerFactory that this rule did not apply, so it moves
            // on to the next rule.
            return initialCategory;
        });

        return services.ConfigureLoggerCategory(rules);
    }

    /// <summary>
    /// Sends all logs to <see cref="Trace"/> listeners.
    /// </summary>
    public static IServiceCollection ForwardLoggingToTrace(this IServiceCollection services) =>
        services.EnsureSingleNamedConfiguration(a =>
        {
            a.TryAddSingleton<LoggerFactory>();

            // An empty categoryPrefix reduces any category under CustomLoggingCategories to its
            // last segment, so "<full name of CustomLoggingCategories>.Startup" becomes "Startup".
            a.ConfigureLoggerCategoryForNamespace(
                typeof(CustomLoggingCategories).FullName!,
                "");

            // This must come before AddLogging, because AddLogging only tries to add
            // ILoggerFactory. This registration therefore wins, and every ILogger is created
            // through RobotLoggerFactory with translated categories.
            a.AddSingleton<ILoggerFactory, RobotLoggerFactory>();
            a.AddLogging(builder =>
            {
                // The AddLogging callback runs immediately, so only listeners attached at this
                // moment are forwarded. The DefaultTraceListener is skipped, and each other
                // listener gets its own trace source whose switch passes every level.
                Trace.Listeners
                    .Cast<TraceListener>()
                    .Where(listener => !(listener is DefaultTraceListener))
                    .ForEach(listener =>
                        builder.AddTraceSource(
                            new SourceSwitch("UiPathSwitchName") { Level = SourceLevels.All },
                            listener));
            });
            return a;
        });

    /// <summary>
    /// Filters Ipc transport logs below <see cref="LogLevel.Error"/>.
    /// They are kept if the environment variable <see cref="UiPathVerboseIpcLoggingEnvVarName"/> is set.
    /// </summary>
    public static IServiceCollection FilterIpcLogs(this IServiceCollection services) =>
        services
            .EnsureSingleNamedConfiguration(a =>
            {
                return a.ConfigureLoggerCategoryForNamespace(IpcCategPrefixFull, IpcCategPrefixShort)
                        .AddLogging(builder =>
                        {
                            // The variable is read once, while the container is configured. If it
                            // is present then, the filter is left out for the whole container.
                            if (Environment.GetEnvironmentVariable(UiPathVerboseIpcLoggingEnvVarName) is not null)
                            {
                                return;
                            }

                            // The filter sees names after translation, so it relies on the rule
                            // above having turned the full IPC prefix into the short one. For
                            // example, a Warning under "Ipc.Connection" is dropped, an Error under
                            // it is kept, and any level under other categories passes.
                            builder.AddFilter((category, logLevel) =>
                                logLevel >= LogLevel.Error || !category.StartsWithOrdinal(IpcCategPrefixShort));
                        });
            });

    private sealed record NamedConfigurationMarker(string Name);

    private class AggregateTranslationLoggerRule : ILoggerCategoryRule
    {
        private readonly Func<string, string> _func;

        public AggregateTranslationLoggerRule(Func<string, string> translateFunc)
        {
            _func = translateFunc;
        }

        public string Translate(string categoryInitialName) =>
            _func(categoryInitialName);
    }
}
