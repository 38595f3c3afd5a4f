/*
 * Plain data models for a Postman workspace: a workspace holds lists of collections and
 * environments, and both collections and environments carry PostmanVariable entries. No property
 * has an initializer, so every list and string stays null until whoever fills the model sets it.
 */
using System.Collections.Generic;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Postman
{
    public sealed class PostmanWorkspace
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
        public List<PostmanCollection> Collections { get; set; }
        public List<PostmanEnvironment> Environments { get; set; }
    }

    public sealed class PostmanEnvironment
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string UId { get; set; }
        public List<PostmanVariable> Values { get; set; }
    }

    public sealed class PostmanCollection
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string UId { get; set; }
        /// <summary>
        /// Content is a single string and is not broken down into requests here.
        /// </summary>
        public string Content { get; set; }
        public string Description { get; set; }
        public List<PostmanVariable> Variables { get; set; }
    }

    public sealed class PostmanVariable
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public bool Enabled { get; set; }
    }
}
