/*
 * Plain data describing a connector: id, key, name, description, image, lifecycle stage and
 * categories, plus privacy, enabled and ownership flags. IsPrivate and IsOwner start as false.
 */
namespace UiPath.Studio.Contracts.Connectors
{
    public class Connector
    {
        public int Id { get; set; }
        public string Key { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Image { get; set; }
        public bool IsPrivate { get; set; } = false;
        public bool Enabled { get; set; }
        public string LifeCycleStage { get; set; }
        public string[] Categories { get; set; }
        public bool IsOwner { get; set; } = false;
    }
}
