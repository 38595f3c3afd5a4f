/*
 * Holds a Postman collection's info block and its collection-level variables as plain settable
 * properties.
 */
using System.Collections.Generic;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Postman
{
    public sealed class PostmanCollectionDetails
    {
        public PostmanCollectionDetailsInfo Info { get; set; }
        public List<PostmanVariable> Variable { get; set; }
    }
}
