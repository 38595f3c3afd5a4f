/*
 * Accepts tags for a package, one tag per call.
 */
namespace UiPath.Studio.Contracts.Publish
{
  public interface IPackageTags
  {
    void AddTag(string forms);
  }
}
