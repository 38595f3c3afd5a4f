/*
 * Registers reference-result navigators and returns an instance chosen by the type argument.
 */
namespace UiPath.Studio.Contracts.Interfaces.FindReferences
{
  public interface INavigationServiceRepository
  {
    void RegisterNavigator(IReferenceResultNavigator navigationService);

    T Get<T>();
  }
}
