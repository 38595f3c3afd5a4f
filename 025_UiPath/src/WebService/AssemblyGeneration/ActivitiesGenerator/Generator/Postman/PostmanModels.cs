/*
 * Response envelopes that the loader deserializes from Postman API bodies with Newtonsoft, each
 * holding the single top-level member the loader reads.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Postman
{
    public sealed class PostmanGetWorkspacesResponse
    {
        /// <summary>
        /// By default Newtonsoft matches JSON names to property names case-insensitively, so a
        /// lowercase workspaces key fills this list.
        /// </summary>
        public List<PostmanWorkspace> Workspaces { get; set; }
    }

    public sealed class PostmanGetWorkspaceResponse
    {
        public PostmanWorkspace Workspace { get; set; }
    }

    public sealed class PostmanGetEnvironmentResponse
    {
        public PostmanEnvironment Environment { get; set; }
    }

    public sealed class PostmanGetCollectionResponse
    {
        /// <summary>
        /// Filled from the full collection body; the loader reads its Info.Description and its
        /// Variable list.
        /// </summary>
        public PostmanCollectionDetails Collection { get; set; }
    }
}
