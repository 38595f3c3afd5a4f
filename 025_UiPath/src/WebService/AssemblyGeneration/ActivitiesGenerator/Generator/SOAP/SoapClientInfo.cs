/*
 * Implements IClientInfo<SoapActivityModel> so that every property accessor and
 * GetClientActivities throw NotImplementedException with one shared message, and none of its data
 * can be read or set. Three properties and GetClientActivities are explicit interface
 * implementations, reachable only through an IClientInfo<SoapActivityModel> reference, while
 * ActivitiesReferencedAssemblies, ClientReferencedAssemblies and AssembliesReferenceProvider are
 * public. ServiceRegistry maps the interface to this class, so resolving it succeeds and the
 * exception appears only when a member is used.
 */
using System.Collections.Generic;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Swagger;
using UiPath.WebService.AssemblyGeneration.Web.ActivitiesGenerator.Service.Interfaces;


namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.SOAP
{
    public sealed class SoapClientInfo : IClientInfo<SoapActivityModel>
    {
        private readonly string _notImplementedErrorMessage = "This feature is not implemented in .NET Core yet";
        
        string IClientInfo<SoapActivityModel>.BaseActivityResource
        {
            get
            {
                throw new System.NotImplementedException(_notImplementedErrorMessage);
            }
        }

        string IClientInfo<SoapActivityModel>.ClientCode
        {
            get
            {
                throw new System.NotImplementedException(_notImplementedErrorMessage);
            }
        }

        string IClientInfo<SoapActivityModel>.ServiceNamespace
        {
            get
            {
                throw new System.NotImplementedException(_notImplementedErrorMessage);
            }
        }
        
        public string[] ActivitiesReferencedAssemblies =>
            throw new System.NotImplementedException(_notImplementedErrorMessage);

        public string[] ClientReferencedAssemblies =>
            throw new System.NotImplementedException(_notImplementedErrorMessage);

        /// <summary>
        /// The setter throws too, so assigning a provider fails just as reading one does.
        /// </summary>
        public IAssembliesReferenceProviderService AssembliesReferenceProvider
        {
            get => throw new System.NotImplementedException(_notImplementedErrorMessage);
            set => throw new System.NotImplementedException(_notImplementedErrorMessage);
        }

        IEnumerable<SoapActivityModel> IClientInfo<SoapActivityModel>.GetClientActivities(IEnumerable<ClientOperation> selectedOperations)
        {
            throw new System.NotImplementedException(_notImplementedErrorMessage);
        }
        
        /// <summary>
        /// Delegate shape for building a client info from client code, SOAP endpoints and a service
        /// namespace; the class itself never calls it.
        /// </summary>
        public delegate IClientInfo<SoapActivityModel> Factory(string code, IEnumerable<ServiceEndpoint> endpoints, string serviceNamespace);
    }
}
