/*
 * A references view model shows the supplied result arguments and can be cleared.
 */
namespace UiPath.Studio.Contracts.Interfaces.FindReferences
{
  public interface IFindReferencesViewModel
  {
    void DisplayResults(IDisplayReferenceResultsArgs args);

    void Clear();
  }
}
