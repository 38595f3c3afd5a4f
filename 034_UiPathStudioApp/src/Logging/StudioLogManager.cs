/*
 * Configures NLog from an XML file and then routes System.Diagnostics.Trace output into NLog.
 * Initialize searches for Studio.NLog.config in the application base directory and its parent.
 * InitializeForStandalone takes an explicit file path. Both return without configuring when no
 * file is found. When a process name is given, every ${processname} token in the file text is
 * replaced before parsing.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

using NLog;
using NLog.Config;

using UiPath.Shared;

namespace UiPath.Studio.App.Logging
{
    public static class StudioLogManager
    {
        internal const string StudioLogConfig = "Studio.NLog.config";

        [ExcludeFromCodeCoverage]
        public static void Initialize(string processName = null)
        {
            var configPath = GetConfigPath(File.Exists);
            if (configPath is null)
            {
                return;
            }

            Configure(configPath, processName);
        }

        public static void InitializeForStandalone(string logFile, string processName = null)
        {
            if (logFile.IsNullOrEmpty() || !File.Exists(logFile))
            {
                return;
            }

            Configure(logFile, processName);
        }

        private static void Configure(string configPath, string processName)
        {
            // The configuration is set before the trace listener is added, so the version warning
            // written next already reaches the new targets. Each call adds another
            // NLogTraceListener.
            NLog.LogManager.Configuration = GetLoggingConfiguration(configPath, processName);

            Trace.Listeners.Add(new NLogTraceListener());
            Trace.TraceWarning("Studio version: " + Assembly.GetExecutingAssembly().GetInformationalVersion());
        }

        private static XmlLoggingConfiguration GetLoggingConfiguration(string configPath, string processName)
        {
            // Without a process name, the file is loaded by path and any ${processname} token is
            // left untouched.
            if (string.IsNullOrWhiteSpace(processName))
            {
                return new XmlLoggingConfiguration(configPath);
            }

            var configurationContent = File.ReadAllText(configPath);
            configurationContent = configurationContent.Replace("${processname}", processName);
            // The substituted text is encoded as UTF-8 and parsed from memory; the reader is
            // disposed once the configuration has been built from it.
            using (var xmlReader = XmlReader.Create(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(configurationContent)))))
            {
                return new XmlLoggingConfiguration(xmlReader);
            }
        }

        /// <summary>
        /// The existence check is passed in as a delegate, so the search can run without touching
        /// the disk. With parentLevel at 2 the loop checks at most two folders. For a base of X\bin
        /// it checks X\bin and then X. It returns null if neither folder has the file or the base
        /// has no parent.
        /// </summary>
        internal static string GetConfigPath(Func<string, bool> checkFileExists)
        {
            var dirInfo = new DirectoryInfo(AppContext.BaseDirectory);
            var parentLevel = 2;
            while (parentLevel > 0)
            {
                var configPath = Path.Combine(dirInfo.FullName, StudioLogConfig);
                if (checkFileExists(configPath))
                {
                    return configPath;
                }

                dirInfo = dirInfo.Parent;

                if (dirInfo is null)
                {
                    break;
                }

                parentLevel--;
            }
            return null;
        }
    }
}
