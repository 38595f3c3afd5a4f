/*
 * Serializable record of one selected service operation; Id is matched against each activity
 * model's OperationId during generation.
 */
using System;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator
{
    [Serializable]
    public sealed class ClientOperation
    {
        public ClientOperation(string name, string client, string id, string description = null, string method = null)
        {
            Name = name;
            Client = client;
            // A null description stays null, and any other description loses its surrounding
            // whitespace.
            Description = description?.Trim();
            Method = method;
            Id = id;
        }

        public string Client { get; set; }

        public string Description { get; set; }

        public string Id { get; set; }

        public string Method { get; set; }

        public string Name { get; set; }
    }
}
