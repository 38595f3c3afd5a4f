using UiPath.Studio.Contracts.ActivitiesGenerator;

namespace UiPath.WebService.AssemblyGeneration.Web.ActivitiesGenerator.Service.Interfaces
{
    /// <summary>
    /// Principles: 
    /// 
    ///     Interface segregation with Activities and Clients service (we only support Activities or Clients docs)
    /// </summary>
    public interface IAssembliesReferenceProviderService
    {
        string[] GetClientReferencedAssemblies(WebServiceType webServiceActivityType);
        string[] GetActivitiesReferencedAssemblies(WebServiceType webServiceActivityType);
    }
}
