/*
 * Describes a generated web service client: its source code, namespace, base activity resource and
 * referenced assemblies, and the activity models made from the operations a caller selects.
 */
using System.Collections.Generic;
using UiPath.WebService.AssemblyGeneration.Web.ActivitiesGenerator.Service.Interfaces;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces
{
    /// <summary>
    /// Covariant T lets, for example, an IClientInfo&lt;SoapActivityModel&gt; be passed where
    /// IClientInfo&lt;BaseActivityModel&gt; is expected.
    /// </summary>
    public interface IClientInfo<out T>
        where T : BaseActivityModel
    {
        string[] ActivitiesReferencedAssemblies { get; }

        string BaseActivityResource { get; }

        string ClientCode { get; }

        string[] ClientReferencedAssemblies { get; }

        string ServiceNamespace { get; }

        IEnumerable<T> GetClientActivities(IEnumerable<ClientOperation> selectedOperations);
        IAssembliesReferenceProviderService AssembliesReferenceProvider { get; set; }
    }
}
