/*
 * Declares a loader contract that adds no members to IDocumentLoaderService.
 */
namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces
{
    public interface ISoapDocumentLoader : IDocumentLoaderService
    {
    }
}
