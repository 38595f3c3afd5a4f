/*
 * Turns generate arguments into a compiler command for the CustomEntities provider. The entity
 * bundle is fetched through CreateEntitiesBundleTask and wrapped with the options' hash and name,
 * alongside the cached entity key.
 */
using System.Activities.DesignViewModels;
using System.Reflection;
using UiPath.StudioCommon.CustomEntities;

namespace UiPath.Studio.JitAssemblyCompiler.CustomTypes;

public class CustomTypeGenerateArgs : TryGetCustomTypeArgs
{
	public IReadOnlyCollection<Assembly>? ReferencedAssemblies { get; set; }

	public async ValueTask<JitAssemblyCompilerCommand> ToCompilerCommand()
	{
		EntitiesBundle entitiesBundle = await CreateEntitiesBundleTask();
		BundleOptionsDto value = new BundleOptionsDto
		{
			Hash = BundleOptions.Hash,
			BundleName = BundleOptions.BundleName,
			EntitiesBundle = entitiesBundle
		};
		return new JitAssemblyCompilerCommand
		{
			BundleOptions = value,
			EntityAssemblyKey = base.EntitiesKey,
			ProviderName = "CustomEntities"
		};
	}
}
