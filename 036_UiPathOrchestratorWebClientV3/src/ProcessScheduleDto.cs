#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member 'Dto.ToJson()'. Use the new keyword if hiding was intended."
namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class ProcessScheduleDto 
    {
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        public static ProcessScheduleDto CreateRandom()
        {
            return new ProcessScheduleDto()
            {
                TimeZoneId = "UTC",
                Name = Helpers.RandomResourceGenerator.RandomString(10),
                StartProcessCron = "0 0 0 1 1 ? *",
                StartProcessCronDetails = "{}",
                StartStrategy = -1,
                Enabled = true,
            };
        }

        public static ProcessScheduleDto Create(ReleaseDto release, string cron = "0 0 0 1 1 ? *", int startStrategy = 1, System.Collections.Generic.IList<MachineRobotSessionDto> machineRobots = null, int? specificJobPriority = 45)
        {
            return new ProcessScheduleDto()
            {
                TimeZoneId = "UTC",
                Name = Helpers.RandomResourceGenerator.RandomString(10),

                EnvironmentName = release.EnvironmentName,
                ReleaseId = release.Id.GetValueOrDefault(),

                StartProcessCron = cron,
                StartProcessCronDetails = "{}",

                StartStrategy = startStrategy,
                Enabled = true,

                MachineRobots = (System.Collections.Generic.IReadOnlyList<MachineRobotSessionDto>)machineRobots,

                SpecificPriorityValue = specificJobPriority
            };
        }

        public static ProcessScheduleDto CreateForQueue(ReleaseDto release, long queueId, int maxJobsForActivation, int activationThereshold = 1, System.Collections.Generic.IList<MachineRobotSessionDto> machineRobots = null, int? specificJobPriority = 45)
        {
            return new ProcessScheduleDto()
            {
                TimeZoneId = "UTC",
                Name = Helpers.RandomResourceGenerator.RandomString(10),

                EnvironmentName = release.EnvironmentName,
                ReleaseId = release.Id.GetValueOrDefault(),

                StartProcessCron = "0 0 0 1 1 ? *",
                StartProcessCronDetails = "{}",

                MaxJobsForActivation = maxJobsForActivation,
                ItemsActivationThreshold = activationThereshold,
                Enabled = true,

                MachineRobots = (System.Collections.Generic.IReadOnlyList<MachineRobotSessionDto>)machineRobots,

                QueueDefinitionId = queueId,

                SpecificPriorityValue = specificJobPriority
            };
        }

        public static ProcessScheduleDto CreateForRobots(ReleaseDto release, string cron, int startStrategy, System.Collections.Generic.IList<RobotExecutorDto> executorRobots)
        {
            return new ProcessScheduleDto()
            {
                TimeZoneId = "UTC",
                Name = Helpers.RandomResourceGenerator.RandomString(10),

                EnvironmentName = release.EnvironmentName,
                ReleaseId = release.Id.GetValueOrDefault(),

                StartProcessCron = cron,
                StartProcessCronDetails = "{}",

                StartStrategy = startStrategy,
                Enabled = true,

                ExecutorRobots = (System.Collections.Generic.IReadOnlyList<RobotExecutorDto>)executorRobots,
            };
        }

        [Newtonsoft.Json.JsonProperty("Id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Id { get; set; }

        [Newtonsoft.Json.JsonProperty("Key", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? Key { get; set; }

        [Newtonsoft.Json.JsonProperty("Enabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Enabled { get; set; }

        [Newtonsoft.Json.JsonProperty("Name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.StringLength(255, MinimumLength = 1)]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("ReleaseId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? ReleaseId { get; set; }

        [Newtonsoft.Json.JsonProperty("ReleaseKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReleaseKey { get; set; }

        [Newtonsoft.Json.JsonProperty("ReleaseName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReleaseName { get; set; }

        [Newtonsoft.Json.JsonProperty("PackageName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PackageName { get; set; }

        [Newtonsoft.Json.JsonProperty("EnvironmentName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EnvironmentName { get; set; }

        [Newtonsoft.Json.JsonProperty("EnvironmentId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EnvironmentId { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        [Newtonsoft.Json.JsonProperty("JobPriority", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public JobPriority? JobPriority { get; set; }

        [Newtonsoft.Json.JsonProperty("SpecificPriorityValue", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.Range(1, 100)]
        public int? SpecificPriorityValue { get; set; }

        [Newtonsoft.Json.JsonProperty("RuntimeType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public RobotType? RuntimeType { get; set; }

        [Newtonsoft.Json.JsonProperty("StartProcessCron", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StartProcessCron { get; set; }

        [Newtonsoft.Json.JsonProperty("StartProcessCronDetails", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StartProcessCronDetails { get; set; }

        [Newtonsoft.Json.JsonProperty("StartProcessCronSummary", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StartProcessCronSummary { get; set; }

        [Newtonsoft.Json.JsonProperty("StartProcessNextOccurrence", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? StartProcessNextOccurrence { get; set; }

        [Newtonsoft.Json.JsonProperty("StartStrategy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? StartStrategy { get; set; }

        [Newtonsoft.Json.JsonProperty("ExecutorRobots", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IReadOnlyList<RobotExecutorDto> ExecutorRobots { get; set; }

        [Newtonsoft.Json.JsonProperty("StopProcessExpression", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StopProcessExpression { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        [Newtonsoft.Json.JsonProperty("StopStrategy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public StopStrategy2? StopStrategy { get; set; }

        [Newtonsoft.Json.JsonProperty("KillProcessExpression", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string KillProcessExpression { get; set; }

        [Newtonsoft.Json.JsonProperty("ExternalJobKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ExternalJobKey { get; set; }

        [Newtonsoft.Json.JsonProperty("ExternalJobKeyScheduler", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? ExternalJobKeyScheduler { get; set; }

        [Newtonsoft.Json.JsonProperty("TimeZoneId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.StringLength(80, MinimumLength = 1)]
        public string TimeZoneId { get; set; }

        [Newtonsoft.Json.JsonProperty("TimeZoneIana", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TimeZoneIana { get; set; }

        [System.Obsolete("This parameter is obsolete. Please use calendarId instead.")]
        [Newtonsoft.Json.JsonProperty("UseCalendar", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UseCalendar { get; set; }

        [Newtonsoft.Json.JsonProperty("CalendarId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? CalendarId { get; set; }

        [Newtonsoft.Json.JsonProperty("CalendarName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CalendarName { get; set; }

        [Newtonsoft.Json.JsonProperty("CalendarKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? CalendarKey { get; set; }

        [Newtonsoft.Json.JsonProperty("StopProcessDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? StopProcessDate { get; set; }

        [Newtonsoft.Json.JsonProperty("InputArguments", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.StringLength(10000)]
        public string InputArguments { get; set; }

        [Newtonsoft.Json.JsonProperty("QueueDefinitionId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? QueueDefinitionId { get; set; }

        [Newtonsoft.Json.JsonProperty("QueueDefinitionName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string QueueDefinitionName { get; set; }

        [Newtonsoft.Json.JsonProperty("ActivateOnJobComplete", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ActivateOnJobComplete { get; set; }

        [Newtonsoft.Json.JsonProperty("ItemsActivationThreshold", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.Range(1D, 10000D)]
        public long? ItemsActivationThreshold { get; set; }

        [Newtonsoft.Json.JsonProperty("ItemsPerJobActivationTarget", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.Range(1D, 10000D)]
        public long? ItemsPerJobActivationTarget { get; set; }

        [Newtonsoft.Json.JsonProperty("MaxJobsForActivation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.Range(1, 10000)]
        public int? MaxJobsForActivation { get; set; }

        [Newtonsoft.Json.JsonProperty("ResumeOnSameContext", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ResumeOnSameContext { get; set; }

        [Newtonsoft.Json.JsonProperty("Description", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.StringLength(512)]
        public string Description { get; set; }

        [Newtonsoft.Json.JsonProperty("MachineRobots", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IReadOnlyList<MachineRobotSessionDto> MachineRobots { get; set; }

        [Newtonsoft.Json.JsonProperty("Tags", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IReadOnlyList<TagDto> Tags { get; set; }

        [Newtonsoft.Json.JsonProperty("AlertPendingExpression", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AlertPendingExpression { get; set; }

        [Newtonsoft.Json.JsonProperty("AlertRunningExpression", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AlertRunningExpression { get; set; }

        [Newtonsoft.Json.JsonProperty("RunAsMe", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? RunAsMe { get; set; }

        [Newtonsoft.Json.JsonProperty("ConsecutiveJobFailuresThreshold", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.Range(0, 100)]
        public int? ConsecutiveJobFailuresThreshold { get; set; }

        [Newtonsoft.Json.JsonProperty("JobFailuresGracePeriodInHours", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.Range(0, 720)]
        public int? JobFailuresGracePeriodInHours { get; set; }

        [Newtonsoft.Json.JsonProperty("IsConnected", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsConnected { get; set; }

        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    
    }
}
#pragma warning restore 108
