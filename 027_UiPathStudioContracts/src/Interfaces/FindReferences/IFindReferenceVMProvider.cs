/*
 * Returns the references view model that matches a given window type.
 */
namespace UiPath.Studio.Contracts.Interfaces.FindReferences
{
  public interface IFindReferenceVMProvider
  {
    IFindReferencesViewModel GetVm(FindReferenceWindowType winType);
  }
}
