/*
 * Discovers registration classes in newly supplied assemblies, creates instances of them, and
 * later runs them. SetupActivitiesAsync empties the three bags and scans each new assembly in
 * parallel chunks of two. Each concrete exported class goes into one bag, chosen by the first
 * interface it implements in this order: metadata registration, design API registration, analyzer
 * configuration. The API registrations held by the activities metadata service are then added as
 * well. RegisterApisAsync registers the API and analyzer objects first, then the metadata objects,
 * setting profile information on each metadata object before it registers. Each failure is traced
 * and skipped.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using System.Collections.Concurrent;
using UiPath.Studio.Shared.Assemblies;
using UiPath.Studio.Plugin.Workflow.Services.Interfaces;
using SystemActivitiesMetadata = System.Activities.Presentation.Metadata;

using UiPath.Studio.Workflow.ActivitiesMetadata;
using UiPath.Studio.Workflow.ProjectActivities.Processor.Models;
using UiPath.Studio.Workflow.ProjectActivities.Processor.Services;
using UiPath.Studio.Workflow.Shared.ActivitiesMetadata;
using UiPath.Studio.Activities.Api;
using System.Threading.Tasks;
using UiPath.Project.ProjectData;

namespace UiPath.Studio.Plugin.Workflow.Project.Services
{
    internal class MetadataApiRegistrationService : IMetadataApiRegistrationService
    {
        private readonly IInstanceCreator _activator;
        private readonly UiPath.Activities.Api.Workflow.Interfaces.IWorkflowDesignApiRegistration _apiRegistrationService;
        private readonly IPerformanceLog _performanceLog;
        private readonly IActivitiesMetadataService _activitiesMetadataService;
        /// <summary>
        /// The bags are swapped for new instances by ResetCache rather than cleared, so a caller
        /// that is enumerating an old bag is unaffected.
        /// </summary>
        private ConcurrentBag<SystemActivitiesMetadata.IRegisterMetadata> _metadataList = new ConcurrentBag<SystemActivitiesMetadata.IRegisterMetadata>();
        private ConcurrentBag<IRegisterWorkflowDesignApi> _apiRegistrations = new ConcurrentBag<IRegisterWorkflowDesignApi>();
        private ConcurrentBag<IRegisterAnalyzerConfiguration> _analyzerRegistrations = new ConcurrentBag<IRegisterAnalyzerConfiguration>();

        public MetadataApiRegistrationService(
            IInstanceCreator activator,
            UiPath.Activities.Api.Workflow.Interfaces.IWorkflowDesignApiRegistration apiRegistration,
            IPerformanceLog performanceLog,
            IActivitiesMetadataService activitiesMetadataService)
        {
            _activator = activator;
            _apiRegistrationService = apiRegistration;
            _performanceLog = performanceLog;
            _activitiesMetadataService = activitiesMetadataService;
        }

        public async Task SetupActivitiesAsync(ActivitiesMetadataContext context)
        {
            // Without the reset, each setup would add to the registrations from earlier setups and
            // register them again.
            ResetCache();
            Initialize(context);
        }

        /// <summary>
        /// Runs synchronously and returns nothing; every registration happens before it returns.
        /// </summary>
        public void RegisterApisAsync(string profileKey, ProjectProfile projectProfile)
        {
            void RegisterApi()
            {
                using (_performanceLog.TrackInterval(null, nameof(RegisterApi)))
                {
                    foreach (var registerMetadata in _apiRegistrations)
                    {
                        // The Register overload is chosen at compile time by the element type, so
                        // API and analyzer objects reach different overloads.
                        SafeRegister(registerMetadata, m => _apiRegistrationService.Register(m));
                    }

                    foreach (var registerMetadata in _analyzerRegistrations)
                    {
                        SafeRegister(registerMetadata, m => _apiRegistrationService.Register(m));
                    }
                }
            }

            void RegisterMetadata(string profileKey,  ProjectProfile projectProfile)
            {
                using (_performanceLog.TrackInterval(null, nameof(RegisterMetadata)))
                {
                    foreach (var registerMetadata in _metadataList)
                    {
                        SafeRegister(registerMetadata, m =>
                        {
                            // A separate timing interval per registration, named by the
                            // registration class's namespace.
                            using (_performanceLog.TrackInterval(null, "RegisterMetadata_" + m.GetType().Namespace))
                            {
                                // Profile values must be set before either register call so the
                                // registration sees them; an exception here skips both calls for
                                // this object only.
                                TrySetProfileInformation(m, profileKey, projectProfile);
                                _apiRegistrationService.Register(m);
                                m.Register();
                            }
                        });
                    }
                }
            }
            // API and analyzer registrations are done before any metadata registration.
            RegisterApi();
            RegisterMetadata(profileKey, projectProfile);
        }

        private void Initialize(ActivitiesMetadataContext context)
        {
            var assemblies = context.NewAssemblies;
            if (assemblies.Length != 0)
            {
                var rangePartitioner = Partitioner.Create(0, assemblies.Length, 2);
                Parallel.ForEach(rangePartitioner, (range, state) =>
                {
                    for (int i = range.Item1; i < range.Item2; i++)
                    {
                        var assembly = assemblies[i];
                        Trace.TraceInformation("Found activities assembly: " + assembly.FullName);
                        ProcessAssembly(assembly);
                    }
                });
            }

			// Appends whatever the metadata service's most recent Initialize gathered, after this
			// service's own scan has finished.
			_activitiesMetadataService.GetApiRegistrationsFromMetadata().ForEach(a => _apiRegistrations.Add(a));
        }

        /// <summary>
        /// Returns an instance only when the exported type implements the contract, has a full
        /// name, and the activator yields an object of the requested type; otherwise it returns
        /// null. Creation errors are traced and also give null.
        /// </summary>
        private UiPathActivityType CreateInstance<UiPathActivityType>(Type reflectionT, Type reflectionExportedType, IAssemblyInfo assembly) where UiPathActivityType : class
        {
            if (reflectionT.IsAssignableFrom(reflectionExportedType))
            {
                try
                {
                    var exportedType = reflectionExportedType.FullName;
                    if (exportedType != null)
                    {
                        // The type is looked up again by full name on assembly.Assembly, so the
                        // instance comes from that assembly's loaded type rather than from the
                        // reflection type passed in.
                        if (_activator.CreateInstance(assembly.Assembly.GetType(exportedType)) is UiPathActivityType instance)
                        {
                            return instance;
                        }
                    }
                }
                catch (Exception e)
                {
                    Trace.TraceError($"{nameof(IInstanceCreator)}.{nameof(CreateInstance)}: {e.Message}");
                }
            }

            return null;
        }

        private static void SafeRegister<T>(T registry, Action<T> registerAction) where T : class
        {
			// typeof(T) is the static contract type, so the log shows the interface name; the
			// error trace below shows the concrete class.
			Trace.TraceInformation("Registering contract: " + typeof(T).FullName);
            try
            {
                registerAction(registry);
            }
            catch (Exception e)
            {
                e.Trace($"{nameof(MetadataApiRegistrationService)}.{nameof(SafeRegister)} Error while registering {registry.GetType().FullName}");
            }
        }

        /// <summary>
        /// Sets the profile key and the project type name only when both Profile and ProjectType
        /// properties exist, public or not, and are writable; if only one exists, neither is set. A
        /// non-string property makes SetValue throw, which SafeRegister catches, so that
        /// registration is skipped.
        /// </summary>
        private void TrySetProfileInformation(SystemActivitiesMetadata.IRegisterMetadata metadata, string profileKey, ProjectProfile projectProfile)
        {
            // we check that this metadata is the expected kind by checking common patten of processor activities
            // namely a property called "Profile" which can be a string
            var bindingFlags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            var t = metadata.GetType();
            var profileProperty = t.GetProperty("Profile", bindingFlags);
            var projectTypeProperty = t.GetProperty("ProjectType", bindingFlags);
            if (profileProperty != null && profileProperty.CanWrite &&
                projectTypeProperty != null && projectTypeProperty.CanWrite)
            {
                profileProperty.SetValue(metadata, profileKey);
                // ToString on the ProjectProfile value supplies the project type as text.
                projectTypeProperty.SetValue(metadata, projectProfile.ToString());
            }
        }

        private void ProcessAssembly(IAssemblyInfo assemblyInfo)
        {
            var types = assemblyInfo.ReflectionExportedTypes;

            var metadataType = assemblyInfo.GetReflectionType(typeof(SystemActivitiesMetadata.IRegisterMetadata));
            var registrationType = assemblyInfo.GetReflectionType(typeof(IRegisterWorkflowDesignApi));
            var analyzerRegistrationType = assemblyInfo.GetReflectionType(typeof(IRegisterAnalyzerConfiguration));

            foreach (var exportedType in types)
            {
                try
                {
                    // Only concrete classes can be instantiated as registrations.
                    if (exportedType.IsAbstract || !exportedType.IsClass)
                    {
                        continue;
                    }

                    // Checks follow a fixed order, and continue stops at the first match, so a
                    // class implementing several contracts lands only in the earliest bag.
                    var registerMetadata = CreateInstance<SystemActivitiesMetadata.IRegisterMetadata>(metadataType, exportedType, assemblyInfo);
                    if (registerMetadata != null)
                    {
                        _metadataList.Add(registerMetadata);
                        continue;
                    }

                    var registerApi = CreateInstance<IRegisterWorkflowDesignApi>(registrationType, exportedType, assemblyInfo);
                    if (registerApi != null)
                    {
                        _apiRegistrations.Add(registerApi);
                        continue;
                    }

                    var registerAnalyzer = CreateInstance<IRegisterAnalyzerConfiguration>(analyzerRegistrationType, exportedType, assemblyInfo);
                    if (registerAnalyzer != null)
                    {
                        _analyzerRegistrations.Add(registerAnalyzer);
                    }
                }
                catch (Exception e)
                {
                    // A failing type is logged with the full exception, and the scan goes on with
                    // the next exported type.
                    Trace.TraceInformation("Failed to read metadata for exported type '{0}', Exception: {1}", exportedType.Name, e);
                }
            }
        }

        private void ResetCache()
        {
            _metadataList = new ConcurrentBag<SystemActivitiesMetadata.IRegisterMetadata>();
            _apiRegistrations = new ConcurrentBag<IRegisterWorkflowDesignApi>();
            _analyzerRegistrations = new ConcurrentBag<IRegisterAnalyzerConfiguration>();
        }
    }
}
