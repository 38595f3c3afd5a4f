/*
 * Tenant name with an optional id that defaults to null.
 */
namespace UiPath.Service.Api
{
    public sealed class Tenant
    {
        public string Name { get; }
        public string Id { get; }

        public Tenant(string name, string id = null)
        {
            Name = name;
            Id = id;
        }
    }
}
