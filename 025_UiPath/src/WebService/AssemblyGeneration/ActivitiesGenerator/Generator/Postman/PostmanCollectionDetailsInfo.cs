/*
 * Plain holder for a Postman collection's id, name, description and schema, each kept as a string.
 */
namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Postman
{
    public sealed class PostmanCollectionDetailsInfo
    {
        public string _Postman_Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Schema { get; set; }
    }
}
