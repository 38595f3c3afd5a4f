/*
 * Holds the inputs shared by custom-type requests: a type name, bundle options and an optional
 * view model. The entity assembly key is computed from the view model and options on first read,
 * once both are set, and is then cached.
 */
using System.Activities.DesignViewModels;
using System.Activities.ViewModels.Interfaces;
using UiPath.StudioCommon.CustomEntities;
using UiPath.Studio.JitAssemblyCompiler.Helpers;

namespace UiPath.Studio.JitAssemblyCompiler.CustomTypes;

public class CustomTypeArgsBase
{
	private EntityAssemblyKey? _entityAssemblyKey;

	public IDesignerPropertiesViewModel? ViewModel { get; set; }

	public string? CustomTypeName { get; init; }

	public BundleOptions? BundleOptions { get; init; }

	public Func<Task<EntitiesBundle>> CreateEntitiesBundleTask => async () => await EntityHelpers.GetEntitiesBundle(BundleOptions);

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

	public EntityAssemblyKey? StoredAssemblyKey => EntitiesKey;

	/// <summary>
	/// Throws ArgumentException when CustomTypeName or BundleOptions is null. Otherwise it returns
	/// this cast to T, which is null when this object is not a T.
	/// </summary>
	public virtual T Validate<T>() where T : CustomTypeArgsBase
	{
		if (CustomTypeName == null)
		{
			throw new ArgumentException("CustomTypeName");
		}
		if (BundleOptions == null)
		{
			throw new ArgumentException("BundleOptions");
		}
		return this as T;
	}
}
