/*
 * Holds execution settings in a string-keyed dictionary whose keys compare case-insensitively, and
 * reads them back as typed values. Callers name a setting with an ExecSetting member, whose name
 * becomes the lookup key. GetOrDefault converts the stored object to the requested type: enums are
 * parsed from their text, and other types go through Convert.ChangeType. The extension methods fix
 * a default for each known setting, so a missing or unconvertible value falls back to that default
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using UiPath.Shared;

namespace UiPath.Models
{
    #region SettingsDictionary
    public static class SettingsDictionaryExtensions
    {
        #region Public Methods
        /// <summary>
        /// Returns Verbose when TracingLevel is absent or cannot be parsed as a LogLevel.
        /// </summary>
        public static LogLevel GetWorkflowLogLevel(this SettingsDictionary executionSettings) =>
            executionSettings.GetOrDefault(ExecSetting.TracingLevel, LogLevel.Verbose);

        /// <summary>
        /// The three resolution readers fall back to 0, so callers see 0 when the setting is absent
        /// or not convertible to int.
        /// </summary>
        public static int GetResolutionWidth(this SettingsDictionary executionSettings) =>
            executionSettings.GetOrDefault(ExecSetting.ResolutionWidth, 0);

        public static int GetResolutionHeight(this SettingsDictionary executionSettings) =>
            executionSettings.GetOrDefault(ExecSetting.ResolutionHeight, 0);

        public static int GetResolutionDepth(this SettingsDictionary executionSettings) =>
            executionSettings.GetOrDefault(ExecSetting.ResolutionDepth, 0);

        public static bool GetFontSmoothing(this SettingsDictionary executionSettings) =>
            executionSettings.GetOrDefault(ExecSetting.FontSmoothing, false);

        public static bool GetRunElevated(this SettingsDictionary executionSettings) =>
            executionSettings.GetOrDefault(ExecSetting.RunElevated, false);

        public static bool GetAutoInstallProcesses(this SettingsDictionary executionSettings) =>
            executionSettings.GetOrDefault(ExecSetting.AutoDownloadProcess, false);

        #endregion
    }
    #endregion

    public class SettingsDictionary : Dictionary<string, object>
    {
        #region Constructors
        /// <summary>
        /// Invariant-culture, case-insensitive keys, so "tracinglevel" and "TracingLevel" address
        /// the same entry.
        /// </summary>
        public SettingsDictionary() : base(StringComparer.InvariantCultureIgnoreCase)
        { }
        public SettingsDictionary(IDictionary<string, object> dict): this()
        {
            // Chains to the parameterless constructor first, so the merged entries land in the
            // case-insensitive store.
            this.MergeWith(dict);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Example: a stored string "Information" with T = LogLevel goes through Enum.Parse, and a
        /// stored long 1920 with T = int goes through Convert.ChangeType and returns 1920.
        /// </summary>
        public T GetOrDefault<T>(ExecSetting key, T defValue)
        {
            if (TryGetValue(key.ToString(), out var value))
            {
                try
                {
                    return typeof(T).IsEnum ? 
                        (T)Enum.Parse(typeof(T), value.ToString()) :
                        (T)Convert.ChangeType(value, typeof(T));
                }
                catch (Exception ex)
                {
                    // Conversion failures are traced and swallowed, so the call falls through to
                    // defValue.
                    ex.Trace();
                }
            }
            return defValue;
        }

        #endregion
    }

    #region Enums
    /// <summary>
    /// GetOrDefault uses each member's name as the dictionary key, so renaming a member changes
    /// which stored entry it reads.
    /// </summary>
    public enum ExecSetting 
    {
        #region Known keys

        LoginToConsole,
        TracingLevel,
        StudioNotifyServer,
        FontSmoothing,
        UseCredentialProvider,
        ResolutionWidth,
        ResolutionHeight,
        ResolutionDepth,
        ReaderName,
        CardName,
        ContainerName,
        CspName,
        RunElevated,
        AutoDownloadProcess,
        #endregion
    }

    /// <summary>
    /// They are the names of the setting that the robot accepts through SetSetting. DO NOT CHANGE THE ORDER OR INSERT
    /// NEW VALUES IN THE MIDDLE, but you can append new values at the end of the enumaration.
    /// </summary>
    public enum SettingsName
    {
        NuGetApiKey,
        NuGetServerUrl,
        ActivitiesFeed,
        UiPathServerUrl,
        LowLevelTracing,
        RobotKey,
        ConnectionString,
        DisableWorkflowExecution,
        PackagesInstallationFolder,
        TracingLevel,
        LoginToConsole,
        ResolutionWidth,
        ResolutionHeight,
        ResolutionDepth,
        FontSmoothing,
        UseCredentialProvider,
        RpcAccessSDDL,
        ReaderName,
        CardName,
        ContainerName,
        CspName
    }
    #endregion
}
