/*
 * Builds lookup tables from the activity metadata parsed out of newly supplied assemblies and
 * hands them to callers. Initialize first scans the assemblies in parallel, two indices per chunk,
 * and records several things: package bindings, designer API registrations, a per-activity-name
 * list of metadata entries tagged with their origin assembly, and optionally activity factory
 * types. A second parallel pass then maps each assembly name to its metadata and optionally builds
 * resources. That pass looks activities up in the name table the first pass filled, so the order
 * of the two passes matters. Only the API registration bag is replaced per call; every other table
 * keeps its first entry for a key across calls.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using UiPath.Shared;
using System.Collections.Concurrent;
using System.Collections.Generic;
using UiPath.Studio.Shared.Assemblies;
using UiPath.Studio.Workflow.ActivitiesMetadata;
using UiPath.Studio.Workflow.ProjectActivities.Processor.Models;
using UiPath.Studio.Workflow.ProjectActivities.Processor.Services;
using UiPath.Studio.Workflow.Shared.ActivitiesMetadata;
using UiPath.Studio.Activities.Api;
using UiPath.StudioWeb.StudioCommon.Bindings;
using System.Threading.Tasks;
using UiPath.ActivitiesMetadata;
using UiPath.Studio.ActivitiesInformation;


namespace UiPath.Studio.Plugin.Workflow.Project.Services
{
	/// <summary>
	/// Ties one activity's metadata to the whole-assembly metadata that listed it and to the
	/// assembly that was parsed; kept in per-activity-name lists so duplicates from several
	/// assemblies can be told apart.
	/// </summary>
	internal struct ActivityMetadataInfo
	{
		public ActivitiesAssemblyInformation AssemblyMetadata { get; set; }
		public ActivityInformation ActivityMetadata { get; set; }
		public IAssemblyInfo OriginAssembly { get; set; }
	}

	public class ActivitiesMetadataService : IActivitiesMetadataService
	{
		private readonly IActivitiesMetadataReader _metadataReader;
		private readonly IPerformanceLog _performanceLog;
		/// <summary>
		/// One list per activity full name; it holds more than one entry when several parsed
		/// assemblies list the same activity, and parallel workers append to it under a lock.
		/// </summary>
		private readonly ConcurrentDictionary<String, List<ActivityMetadataInfo>> _activityNameToMetadata = 
			new ConcurrentDictionary<String, List<ActivityMetadataInfo>>();
		/// <summary>
		/// Filled only when Initialize runs with loadResources true, keyed by the assembly whose
		/// exported types matched an activity.
		/// </summary>
		private readonly ConcurrentDictionary<IAssemblyInfo, ActivitiesResources> _activitiesAssemblyToResourceAssembly =
			new ConcurrentDictionary<IAssemblyInfo, ActivitiesResources>();
		/// <summary>
		/// Assembly name to metadata; TryAdd means the first assembly name recorded keeps its value
		/// on later calls.
		/// </summary>
		private readonly ConcurrentDictionary<String, ActivitiesAssemblyInformation> _assemblyNameToMetadata =
			new ConcurrentDictionary<String, ActivitiesAssemblyInformation>();
		private readonly ConcurrentDictionary<String, ActivityPackageBindings> _assemblyNameToBindings =
			new ConcurrentDictionary<String, ActivityPackageBindings>();
		/// <summary>
		/// Full type name to the concrete exported type implementing IActivityFactory; the first
		/// type seen for a name wins.
		/// </summary>
		private readonly ConcurrentDictionary<String, Type> _activityFactories =
			new ConcurrentDictionary<String, Type>();
		/// <summary>
		/// Replaced at the start of every Initialize, so registrations gathered by earlier calls
		/// are dropped.
		/// </summary>
		private ConcurrentBag<IRegisterWorkflowDesignApi> _apiRegistrations = new ConcurrentBag<IRegisterWorkflowDesignApi>();

		public ActivitiesMetadataService(IActivitiesMetadataReader metadataReader, IPerformanceLog performanceLog)
		{
			_metadataReader = metadataReader;
			_performanceLog = performanceLog;
		}

		public void Initialize(ActivitiesMetadataContext context, bool initializeActivitiesFactories = true, bool loadResources = true)
		{
			using (_performanceLog.TrackInterval(null, nameof(Initialize)))
			{
				// The reset happens before the empty check, so a context with no new assemblies
				// still clears the previous registrations.
				_apiRegistrations = new ConcurrentBag<IRegisterWorkflowDesignApi>();

				var newAssemblies = context.NewAssemblies;

				if (newAssemblies.Length == 0)
				{
					return;
				}

				// Ranges hold at most two indices; for example, five assemblies give the chunks
				// [0,2), [2,4) and [4,5).
				var rangePartitioner = Partitioner.Create(0, newAssemblies.Length, 2);
				Parallel.ForEach(rangePartitioner, (range, state) =>
				{
					for (var i = range.Item1; i < range.Item2; i++)
					{
						var assembly = newAssemblies[i];
						// A null result skips the assembly entirely: no bindings, registrations,
						// activity entries or factories come from it.
						var info = _metadataReader.ParseActivityMetadata(assembly.ReflectionAssembly);

						if (info != null)
						{
							if(info.BindingDefinition != null)
							{
								_assemblyNameToBindings.TryAdd(assembly.Name, info.BindingDefinition);
							}

							AddToApiRegistrations(assembly, info, context);

							foreach (var activity in info.Activities)
							{
								var activityName = activity.FullName;
								// GetOrAdd stores a single list per name even under contention, so
								// every worker appends to the same instance.
								var metadataList = _activityNameToMetadata
									.GetOrAdd(activityName, _ => new List<ActivityMetadataInfo>());
								// List<T> is not thread-safe, and workers in other chunks may add
								// entries for the same activity at the same moment.
								lock (metadataList)
								{
									metadataList.Add(new ActivityMetadataInfo
									{
										ActivityMetadata = activity,
										AssemblyMetadata = info,
										OriginAssembly = assembly
									});
								}
							}

                            if (initializeActivitiesFactories)
                            {
                                // Factories are collected only from assemblies that produced
                                // metadata.
                                InitializeActivitiesFactories(assembly);
                            }
						}
					}
				});

				// Runs only after Parallel.ForEach has returned, so the activity-name table is
				// complete before assemblies are matched against it.
				InitializeAssemblyNameToMetadata(newAssemblies, context.NewAssembliesUnfiltered, loadResources);
			}
		}

		public bool TryGetMetadataForAssembly(string assemblyInfoName, out ActivitiesAssemblyInformation activitiesAssemblyInformation)
		{
			return _assemblyNameToMetadata.TryGetValue(assemblyInfoName, out activitiesAssemblyInformation);
		}

		public IEnumerable<ActivityPackageBindings> GetBindingsMetadata()
		{
			return _assemblyNameToBindings.Values;
		}

		public IEnumerable<ActivitiesAssemblyInformation> GetActivitiesMetadata()
		{
			return _assemblyNameToMetadata.Values;
		}

		/// <summary>
		/// Returns the live dictionary rather than a copy, so changes made by the caller are seen
		/// by this service.
		/// </summary>
		public ConcurrentDictionary<string, Type> GetActivitiesFactoriesFromMetadata()
		{
			return _activityFactories;
		}

		public IReadOnlyCollection<IRegisterWorkflowDesignApi> GetApiRegistrationsFromMetadata()
		{
			// ToList takes a snapshot; a later Initialize replaces the bag without affecting the
			// list already handed out.
			return _apiRegistrations.ToList();
		}

		public bool TryGetResources(IAssemblyInfo activitiesAssembly, out ActivitiesResources resources)
		{
			return _activitiesAssemblyToResourceAssembly.TryGetValue(activitiesAssembly, out resources);
		}

        private void InitializeActivitiesFactories(IAssemblyInfo assemblyInfo)
        {
            // we check that it can be assigned in order to be sure and not break the loading process
            var factoryType = assemblyInfo.GetReflectionType(typeof(IActivityFactory));
            // Only concrete classes can be factories, so interfaces and abstract types are
            // filtered out before the assignability check.
            var factories = assemblyInfo.ExportedTypes
                .Where(t => !t.IsAbstract && t.IsClass);

            foreach (var exportedType in factories)
            {
                // Types without a FullName cannot be keyed and are skipped.
                if (factoryType.IsAssignableFrom(exportedType) && exportedType.FullName != null)
                {
                    _activityFactories.TryAdd(exportedType.FullName, exportedType);
                }
            }
        }

		private void AddToApiRegistrations(IAssemblyInfo assemblyInfo, ActivitiesAssemblyInformation info, ActivitiesMetadataContext context)
		{
			var apiRegistration = ActivitiesMetadataApiRegistrationService.GetApiRegistrationIfAvailable(assemblyInfo, info, context.Assemblies);
			if (apiRegistration == null) return;
			_apiRegistrations.Add(apiRegistration);

		}

        /// <summary>
        /// Resolves which entry applies when several assemblies declare the same activity. An entry
        /// whose origin is this very assembly wins first; after that, the first entry whose origin
        /// references an assembly with the same full name is chosen. Null means neither rule
        /// matched.
        /// </summary>
        private static ActivityMetadataInfo? GetMetadataForCurrentAssembly(IAssemblyInfo currentAssembly, List<ActivityMetadataInfo> metadataInfoList)
        {
			// when available return matching original assembly
            foreach (var metadataInfo in metadataInfoList)
            {
                // Comparing interface-typed values with == is a reference comparison, so this
                // matches only the same IAssemblyInfo object.
                if (metadataInfo.OriginAssembly == currentAssembly)
                {
                    return metadataInfo;
                }
            }

			foreach (var metadataInfo in metadataInfoList)
			{
				if (metadataInfo.OriginAssembly.ReflectionAssembly.GetReferencedAssemblies()
					.FirstOrDefault(p => p.FullName == currentAssembly.FullName) != null)
				{
					return metadataInfo;
				}
			}

			return null;
        }

		/// <summary>
		/// Second pass, which assigns assembly metadata and resources by finding an exported class
		/// whose full name appears in the activity-name table.
		/// </summary>
		private void InitializeAssemblyNameToMetadata(IAssemblyInfo[] newActivityAssemblies, IReadOnlyCollection<IAssemblyInfo> allNewAssemblies, bool loadResources)
		{
			if (newActivityAssemblies.Length == 0)
			{
				return;
			}

			// One session built from the unfiltered assembly list is shared by all parallel
			// workers.
			var activitiesResourcesFactorySession = ActivitiesResourcesFactory.CreateSession(allNewAssemblies);
			var rangePartitioner = Partitioner.Create(0, newActivityAssemblies.Length, 2);
			Parallel.ForEach(rangePartitioner, (range, state) =>
			{
				for (var i = range.Item1; i < range.Item2; i++)
				{
					try
					{
						var assembly = newActivityAssemblies[i];
						// Only the first matching exported class decides which activity's metadata
						// list is used for the whole assembly.
						var matchedType = assembly.ReflectionExportedTypes.FirstOrDefault(t => !t.IsAbstract && t.IsClass && t.FullName != null && _activityNameToMetadata.ContainsKey(t.FullName));

						if (matchedType != null && _activityNameToMetadata.TryGetValue(matchedType.FullName, out List<ActivityMetadataInfo> metadataInfoList))
						{
							IAssemblyInfo originAssembly;
							// if we have multiple assemblies which define the activity we will
							// handle in this manner because we don't have the project dependencies set for the current assembly
							if (metadataInfoList.Count == 1)
							{
								// With a single entry, that entry is used without checking whether
								// its origin relates to this assembly.
								_assemblyNameToMetadata.TryAdd(assembly.Name, metadataInfoList.First().AssemblyMetadata);
								originAssembly = metadataInfoList.First().OriginAssembly;
							}
							else
							{
								var matchingMetadataInfo = GetMetadataForCurrentAssembly(assembly, metadataInfoList);
								if (!matchingMetadataInfo.HasValue)
								{
									// No related entry: the assembly gets neither name metadata
									// nor resources, and the loop moves on to the next index in
									// the range.
									continue;
								}

								originAssembly = matchingMetadataInfo.Value.OriginAssembly;
								_assemblyNameToMetadata.TryAdd(assembly.Name, matchingMetadataInfo.Value.AssemblyMetadata);
							}
							
							ActivitiesResources resourceAssembly = null;

							// Resources are built for the chosen origin, together with the full
							// metadata list of the matched activity.
							if (loadResources && originAssembly != null)
							{
								resourceAssembly = activitiesResourcesFactorySession.Create(assembly, originAssembly, metadataInfoList);
								_activitiesAssemblyToResourceAssembly.TryAdd(assembly, resourceAssembly);
							}
						}
					}
					catch (Exception e)
					{
						// A failure is logged with the message only and does not stop the other
						// assemblies in this range or in other ranges.
						Trace.TraceInformation("Failed to initialize assembly metadata: {0}", e.Message);
					}
				}
			});
		}
	}
}
