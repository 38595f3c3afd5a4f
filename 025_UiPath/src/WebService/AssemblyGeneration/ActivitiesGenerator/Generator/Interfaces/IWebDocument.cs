/*
 * Describes a loaded web service document and builds its client info from client arguments.
 */
using System.Collections.Generic;
using UiPath.Studio.Contracts.ActivitiesGenerator;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces
{
    /// <summary>
    /// The out modifier makes T covariant, so a document typed with a more specific client info can
    /// be passed where the service expects IClientInfo&lt;BaseActivityModel&gt;.
    /// </summary>
    public interface IWebDocument<out T> where T : IClientInfo<BaseActivityModel>
    {
        IReadOnlyCollection<ClientOperation> Operations { get; }
        string ServiceName { get; }
        IReadOnlyCollection<string> ReservedServiceNames { get; }
        T GenerateClientInfo(ClientArguments clientArguments);
        string RawDocument { get; }
        WebServiceType ServiceType { get; }
    }
}
