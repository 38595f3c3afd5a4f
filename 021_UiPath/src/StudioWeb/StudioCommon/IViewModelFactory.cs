namespace UiPath.StudioWeb.StudioCommon;

using System.Activities.DesignViewModels;

/// <summary>
/// Allows to create view models for custom activities.
/// </summary>
public interface IViewModelFactory
{
    /// <summary>
    /// Creates a control core (property inspector) for a specified activity type.
    /// </summary>
    IDesignerPropertiesViewModel CreateDesignPropertiesViewModel(Type activityType, IDesignerServiceManager designerService);
}
