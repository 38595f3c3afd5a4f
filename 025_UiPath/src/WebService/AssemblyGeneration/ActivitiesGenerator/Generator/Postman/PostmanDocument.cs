/*
 * Wraps a list of loaded Postman workspaces as a web service document. The constructor snapshots
 * the list into RawDocument as JSON and into Operations, one ClientOperation per workspace and
 * collection pair. It keeps the workspaces and the API key for GenerateClientInfo, which passes
 * them, with the chosen namespace and linked-resources flag, to the stored PostmanClientInfo
 * factory.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Postman
{
    public sealed class PostmanDocument : IWebDocument<IClientInfo<PostmanActivityModel>>
    {
        private readonly PostmanClientInfo.Factory _postmanFactory;

        /// <summary>
        /// Always empty, so no service names are reserved.
        /// </summary>
        public IReadOnlyCollection<string> ReservedServiceNames { get; } = new List<string>();
        public IReadOnlyCollection<ClientOperation> Operations { get; }
        public string ServiceName { get; }
        public string RawDocument { get; }
        public WebServiceType ServiceType => WebServiceType.Postman;

        public string ApiKey { get; }

        private IEnumerable<PostmanWorkspace> Workspaces { get; set; }

        public PostmanDocument(IEnumerable<PostmanWorkspace> workspaces, string apiKey, PostmanClientInfo.Factory factory)
        {
            // Serialized with Newtonsoft as a list of workspaces, the shape that
            // LoadServiceDocumentTextAsync parses back.
            RawDocument = JsonConvert.SerializeObject(workspaces);
            ServiceName = "PostmanClient";
            // ToList materializes the operations once, while Workspaces keeps the same object
            // references that are passed in.
            Operations = GetOperations(workspaces).ToList();
            Workspaces = workspaces;
            ApiKey = apiKey;
            _postmanFactory = factory;
        }

        public IClientInfo<PostmanActivityModel> GenerateClientInfo(ClientArguments clientArguments)
            => _postmanFactory(Workspaces, clientArguments.Namespace, ApiKey, clientArguments.LinkedResources);

        private IEnumerable<ClientOperation> GetOperations(IEnumerable<PostmanWorkspace> workspaces)
        {

            // Null workspaces give an empty list. The group label is the workspace name followed
            // by its type in parentheses, so name Team and type team give "Team (team)". The
            // operation id is the collection UId, so a collection shared by two workspaces appears
            // twice with one id, and PostmanClientInfo later collapses the two.
            return workspaces?.SelectMany(ws => ws.Collections, (ws, col) => new { ws, col })
                    .Select(g => new ClientOperation(g.col.Name, $"{g.ws.Name} ({g.ws.Type})", g.col.UId, g.col.Description, "Postman"))
                ?? new List<ClientOperation>();

        }

        public delegate IWebDocument<IClientInfo<PostmanActivityModel>> Factory(IEnumerable<PostmanWorkspace> workspaces, string apiKey);
    }
}
