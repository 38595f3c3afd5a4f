/*
 * Builds the activity models for the collections a user selected across the loaded Postman
 * workspaces. The constructor stores the workspaces and the generation settings.
 * GetClientActivities checks the workspaces eagerly, then returns a lazy query that pairs each
 * selected collection with its workspace and maps the pair to a PostmanActivityModel carrying the
 * collection content, its variables and the workspace's environments. The assembly lists are asked
 * of the reference provider passed to the constructor, for the Postman service type, on every
 * read.
 */
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces;
using UiPath.WebService.AssemblyGeneration.Web.ActivitiesGenerator.Service.Interfaces;
using UiPath.Studio.Shared;
using System;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Postman
{
    public sealed class PostmanClientInfo : IClientInfo<PostmanActivityModel>
    {
        public string BaseActivityResource { get; } = "BasePostmanActivity.cs";

        /// <summary>
        /// May be null, in which case GetClientActivities returns an empty list.
        /// </summary>
        private IEnumerable<PostmanWorkspace> Workspaces { get; set; }

        /// <summary>
        /// Stores the arguments as given, with no validation; null workspaces are allowed.
        /// </summary>
        public PostmanClientInfo(IEnumerable<PostmanWorkspace> workspaces, string serviceNamespace, string apiKey, bool linkedResources, IAssembliesReferenceProviderService assembliesReferenceProviderService)

        {
            this.Workspaces = workspaces;
            this.ServiceNamespace = serviceNamespace;
            this.LinkedResources = linkedResources;
            this.ApiKey = apiKey;
            this.AssembliesReferenceProvider = assembliesReferenceProviderService;
        }

        /// <summary>
        /// Evaluated on every access, so each read calls the provider again.
        /// </summary>
        public string[] ActivitiesReferencedAssemblies => AssembliesReferenceProvider.GetActivitiesReferencedAssemblies(WebServiceType.Postman);
        public IAssembliesReferenceProviderService AssembliesReferenceProvider { get; set; }
        /// <summary>
        /// The code the generated activities name beside their base class (BaseActivityResource): its
        /// property editors, with ViewHelpers and NewmanOutputFile, read from this assembly's resources
        /// (by a lambda of this assembly: GetBaseActivityCode reads its calling assembly's).
        /// </summary>
        public string ClientCode => string.Concat(new[] { "ArgumentDictionaryEditor.cs", "ReadOnlyDataTableEditor.cs" }.Select(name => Service.ActivitiesGeneratorService.GetBaseActivityCode(name)));
        public string[] ClientReferencedAssemblies => AssembliesReferenceProvider.GetClientReferencedAssemblies(WebServiceType.Postman);
        public string ServiceNamespace { get; }
        public bool LinkedResources { get; }
        public string ApiKey { get; }

        public IEnumerable<PostmanActivityModel> GetClientActivities(IEnumerable<ClientOperation> selectedOperations)
        {
            if (Workspaces == null)
            {
                return new List<PostmanActivityModel>();
            }

            // A workspace with null Environments passes. The check runs up front because
            // environments are later turned into dictionaries keyed by Name, where a repeated name
            // would make ToDictionary throw ArgumentException. This reports a localized
            // recoverable error instead: a workspace with two environments named Dev throws here.
            bool containsWorkspaceDuplicateEnvironments =
                Workspaces.Select(ws => ws.Environments == null || ws.Environments.GroupBy(x => x.Name).All(x => x.Count() == 1))
                    .Any(x => x == false);

            if (containsWorkspaceDuplicateEnvironments)
            {
                throw new RecoverableException(LocalizationResources.ErrorMessages.DuplicateEnvironmentsInWorkspace);
            }

            // Cross-joins workspaces with their collections and keeps only the collections whose
            // UId equals the Id of some selected operation. The query is lazy, so nothing below
            // runs, and nothing below throws, until the caller enumerates the result.
            var query = from ws in Workspaces
                        from col in ws.Collections
                        where selectedOperations.Any(a => a.Id == col.UId)
                        select new
                        {
                            ws,
                            col
                        };

            // A collection found in several workspaces gives several pairs with one UId. Grouping
            // keeps the first pair, so collection c1 in workspaces A and B becomes one model whose
            // WorkspaceId and environments come from A, the first in Workspaces order.
            return query.GroupBy(t => t.col.UId)
                        .Select(g => g.First())
                        .Select(p =>
                        {
                            // This check exists for the same reason as the environment check:
                            // Variables are later turned into a dictionary by Key. Null Variables
                            // skip the check and leave CollectionVariables null. Any exception
                            // here surfaces only during enumeration.
                            var collectionVariableDuplicate = p.col.Variables?
                                .GroupBy(v => v.Key)
                                .FirstOrDefault(g => g.Count() > 1)?.Key;

                            if (collectionVariableDuplicate != null)
                            {
                                throw new RecoverableException(string.Format(LocalizationResources.ErrorMessages.DuplicateCollectionVariables, collectionVariableDuplicate));
                            }

                            // Category and ServiceNamespace both take the namespace from the
                            // client arguments. A null description becomes empty, so the generated
                            // Description attribute receives "".
                            return new PostmanActivityModel
                            {
                                WorkspaceId = p.ws.Id,
                                CollectionContent = p.col.Content,
                                CollectionUId = p.col.UId,
                                Category = ServiceNamespace,
                                LinkedResources = LinkedResources,
                                ApiKey = ApiKey,
                                ServiceNamespace = ServiceNamespace,
                                Description = p.col.Description ?? String.Empty,
                                Method = p.col.UId.ToValidClassName('_').ToValidXMLName('_'),
                                DisplayName = p.col.Name,
                                CollectionVariables = p.col.Variables?.ToDictionary(v => v.Key, v => v.Value),
                                EnvironmentsUIds = p.ws.Environments?.ToDictionary(v => v.Name, v => v.UId),
                                Environments = p.ws.Environments?.ToDictionary(v => v.Name, v => v.Values.ToDictionary(k => k.Key, k => k.Value))
                            }; ;
                        });
        }

        /// <summary>
        /// Has the constructor's first four parameters; PostmanDocument.GenerateClientInfo calls it
        /// with its workspaces, its stored API key and the client arguments.
        /// </summary>
        public delegate IClientInfo<PostmanActivityModel> Factory(IEnumerable<PostmanWorkspace> workspaces, string serviceNamespace, string apiKey, bool linkedResources);
    }
}
