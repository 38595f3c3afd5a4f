using Newtonsoft.Json;

namespace UiPath.Studio.OnlineServices.TypeCache
{

    public class ActivityDto
    {
        /// <summary>
        /// Package identifier of the activity's Package
        /// </summary>
        public int PackageId { get; set; }

        /// <summary>
        /// Icon URL for the package that contains the activity.
        /// </summary>
        public string SvgIconUrl { get; set; }

        
        public string DisplayName { get; set; }


        public string AssemblyQualifiedName { get; set; }


        public string Description { get; set; }


        public string Category { get; set; }


        public string Configuration { get; set; }


        public bool IsExperimental { get; set; }


        public string UiPathActivityTypeId { get; set; }

        [JsonProperty(PropertyName = "Type")]
        public string TriggerType { get; set; }

        public TargetPlatformDto? TargetPlatform { get; set; }
        public CapabilityDto[] RequiredCapabilities { get; set; }


        /// <summary>
        /// The documentation URL for the activity.
        /// </summary>
        public string HelpUrlTemplate { get; set; }

        /// <summary>
        /// Indicates if this is a Dynamic Activity Package activity (built from a Dynamic Activity Tool).
        /// </summary>
        public bool IsDynamicActivity => !string.IsNullOrEmpty(UiPathActivityTypeId);

        public string[] Tags { get; set; }
    }

    public sealed class ActivitiesPackageDto
    {
        public int Id { get; set; }

        public string DisplayName { get; set; }

        public string IconUrl { get; set; }

        public string SvgIconUrl { get; set; }

        public int FoundActivitiesCounter { get; set; }
        public int FoundTriggersCounter { get; set; }

        public bool IsDefaultForCategory { get; set; }

        public string PackageCategoryDisplayName { get; set; }

        /// <summary>
        /// Indicates wether one or more activities have been found in this package.
        /// </summary>
        public bool HasActivities { get; set; }

        /// <summary>
        /// Indicates wether one or more triggers have been found in this package.
        /// </summary>
        public bool HasTriggers { get; set; }

        /// <summary>
        /// The Package name without any version specifivation of it.
        /// </summary>
        /// <example>
        /// "UiPath.System.Activities"
        /// </example>
        public string Name { get; set; }

        /// <summary>
        /// The Package version, without correlated AppBase Version
        /// </summary>
        /// <example>"20.10.0-demo"</example>
        public string Version { get; set; }

        /// <summary>
        /// The Library Package dap ID which contains this Activity from Dynamic Activity Project.
        /// </summary>
        public string DapId { get; set; }
        public bool IsExperimental { get; set; }
        /// <summary>
        /// Indicates if this package is a Dynamic Activity Package package, or an SDK-built package.
        /// </summary>
        public bool IsDynamicActivityPackage => !string.IsNullOrEmpty(DapId);

        public TargetPlatformDto[] TargetPlatforms { get; set; }
        public string ConnectorKey { get; set; }
    }

    public sealed class ActivitiesSearchResultsDto
    {
        public ActivitiesSearchResultDto ActivitiesCollection { get; set; }
        public TriggersSearchResultDto TriggersCollection { get; set; }
        public Dictionary<int, ActivitiesPackageDto> GetPackagesDictionary()
        {
            var activitiesPackages = ActivitiesCollection?.Packages?.ToDictionary(p => p.Id) ?? new Dictionary<int, ActivitiesPackageDto>();
            var triggersPackages = TriggersCollection?.Packages?.ToDictionary(p => p.Id) ?? new Dictionary<int, ActivitiesPackageDto>();
            return activitiesPackages.Concat(triggersPackages.Where(x => !activitiesPackages.Keys.Contains(x.Key))).ToDictionary(kv => kv.Key, kv => kv.Value);
        }

        public IEnumerable<ActivityDto> GetAllActivities()
        {
            IEnumerable<ActivityDto> activities = ActivitiesCollection?.Activities;
            activities ??= Enumerable.Empty<ActivityDto>();
            IEnumerable<ActivityDto> triggers = TriggersCollection?.Triggers;
            triggers ??= Enumerable.Empty<ActivityDto>();
            return activities.Union(triggers).ToArray();
        }
    }
    public sealed class ActivitiesSearchResultDto
    {
        //
        // Summary:
        //     Gets or sets the list of activity packages.
        public List<ActivitiesPackageDto> Packages { get; set; }

        //
        // Summary:
        //     Gets or sets the list of activities.
        public List<ActivityDto> Activities { get; set; }

        //
        // Summary:
        //     Gets or sets the total number of activities.
        public int TotalActivities { get; set; }
    }
    public sealed class TriggersSearchResultDto
    {
        //
        // Summary:
        //     Gets or sets the list of trigger packages.
        public List<ActivitiesPackageDto> Packages { get; set; }

        //
        // Summary:
        //     Gets or sets the list of triggers.
        public List<ActivityDto> Triggers { get; set; }

        //
        // Summary:
        //     Gets or sets the total number of triggers.
        public int TotalTriggers { get; set; }
    }


    public sealed class PackageActivitiesDto
    {
        public List<ActivityDto> Activities { get; set; }
        public List<ActivityDto> Triggers { get; set; }

        public ActivityDto[] GetAllActivities()
        {
            IEnumerable<ActivityDto> activities = Activities;
            activities ??= Enumerable.Empty<ActivityDto>();
            IEnumerable<ActivityDto> triggers = Triggers;
            triggers ??= Enumerable.Empty<ActivityDto>();
            return activities.Union(triggers).ToArray();
        }
    }

    public sealed class CloudSearchOptions
    {
        public const int MaxChunk = 250;

        public string SearchedText { get; set; }

        public string TagsSearchedText { get; set; }

        public int Limit { get; set; } = MaxChunk;

        public int Skip { get; set; }
    }

    public class CapabilityDto
    {
        /// <summary>
        /// Name of the capability
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Flag for the capability implementation status
        /// </summary>
        public bool IsImplemented { get; set; }
    }
}
