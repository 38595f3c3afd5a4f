/*
 * Carries an activity's display name and id, both of them settable.
 */
namespace UiPath.Studio.Contracts.PackageBindings
{
  public interface IPackageBindingsActivityInfo
  {
    string ActivityDisplayName { get; set; }

    string ActivityId { get; set; }
  }
}
