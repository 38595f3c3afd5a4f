/*
 * Carries the view model and bundle options for a bundle lookup. EntitiesKey computes the entity
 * assembly key from them once both are set and caches it. Assigning the property replaces the
 * cached value, and assigning null makes the next read recompute it.
 */
using System.Activities.DesignViewModels;
using System.Activities.ViewModels.Interfaces;
using UiPath.StudioCommon.CustomEntities;
using UiPath.Studio.JitAssemblyCompiler.Helpers;

namespace UiPath.Studio.JitAssemblyCompiler.CustomTypes;

public class TryGetBundleArgs
{
	private EntityAssemblyKey? _entityAssemblyKey;

	public IDesignerPropertiesViewModel? ViewModel { get; set; }

	public BundleOptions? BundleOptions { get; init; }

	public EntityAssemblyKey? EntitiesKey
	{
		get
		{
			if (_entityAssemblyKey == null && ViewModel != null && BundleOptions != null)
			{
				_entityAssemblyKey = EntityHelpers.GetEntityAssemblyKey(ViewModel, BundleOptions);
			}
			return _entityAssemblyKey;
		}
		set
		{
			_entityAssemblyKey = value;
		}
	}
}
