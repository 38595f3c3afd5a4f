/*
 * Execution settings of a project, read and written by Json.NET with enums as names. Several
 * values have defaults: pausable, interactive, an excluded-log pattern set, and a PiP type chosen
 * from an environment variable. The last migration step sets ExecutionType from the old project
 * type.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace UiPath.Project.ProjectData
{
    public sealed class RuntimeOptions
    {
        /// <summary>
        /// Read once per process when the type is first used. Only the variable's presence counts,
        /// so even an empty value sets it.
        /// </summary>
        static bool IsPiPSecondaryDesktopEnvVarSet = Environment.GetEnvironmentVariable("UIPATH_USE_SECONDARY_DESKTOP") != null;

        public string ExceptionHandlerWorkflow { get; set; }
        public bool AutoDispose { get; set; }
        public bool NetFrameworkLazyLoading { get; set; }
        public bool IsAttended { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public WorkflowSerialization WorkflowSerialization { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public ExecutionEngine ExecutionType { get; set; }
        /// <summary>
        /// True unless the JSON or a caller sets it otherwise.
        /// </summary>
        public bool IsPausable { get; set; } = true;
        public bool ReadyForPiP { get; set; }
        public bool StartsInPiP { get; set; }
        public bool MustRestoreAllDependencies { get; set; }

        /// <summary>
        /// New instances default to SecondaryDesktop when that variable exists and to ChildSession
        /// otherwise. A value in the JSON takes precedence when reading.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public PipType PipType { get; set; } = IsPiPSecondaryDesktopEnvVarSet ? PipType.SecondaryDesktop : PipType.ChildSession;

        /// <summary>
        /// Nullable, so an unset value stays distinct from false.
        /// </summary>
        public bool? IsNonProd { get; set; }
        public bool RequiresUserInteraction { get; set; } = true;
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public ProfilingCollectionOptions ProfilingCollectionOptions { get; set; }

        /// <summary>
        /// Starts with two patterns and compares entries case-sensitively. The _2 to _3 migration
        /// replaces the whole set when the old data had one.
        /// </summary>
        public HashSet<string> ExcludedLoggedData { get; set; }
            = new HashSet<string>()
            {
                        "Private:*",
                        "*password*"
            };

        /// <summary>
        /// If <see langword="true"/>, the project supports persistence.
        /// </summary>
        public bool SupportsPersistence { get; set; }

		/// <summary>
		/// Written and read as a version string such as "1.2.3".
		/// </summary>
		[JsonConverter(typeof(Newtonsoft.Json.Converters.VersionConverter))]
		public Version RobotVersion { get; set; }
	}
}
