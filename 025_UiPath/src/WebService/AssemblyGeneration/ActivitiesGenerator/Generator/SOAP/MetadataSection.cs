/*
 * Empty SOAP metadata type with no members; SoapDocument's factory delegate takes a collection of
 * it.
 */
namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.SOAP
{
    public sealed class MetadataSection
    {
    }
}
