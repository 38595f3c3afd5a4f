/*
 * Opens the references results window for a search item; when no window type is passed,
 * FindReferences is used.
 */
namespace UiPath.Studio.Contracts.Interfaces.FindReferences
{
  public interface IToolsWindowManagementService
  {
    void OpenFindReferencesResultsWindow(string searchItem, FindReferenceWindowType windowType = FindReferenceWindowType.FindReferences);
  }
}
