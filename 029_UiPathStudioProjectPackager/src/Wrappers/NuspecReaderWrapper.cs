/*
 * Puts NuGet's NuspecReader behind INuspecReader, exposing only GetTags, which calls straight
 * through.
 */
using NuGet.Packaging;

namespace UiPath.Studio.ProjectPackager.Wrappers;

public sealed class NuspecReaderWrapper : INuspecReader
{
    private readonly NuspecReader _nuspecReader;

    public NuspecReaderWrapper(NuspecReader nuspecReader)
    {
        _nuspecReader = nuspecReader;
    }

    public string GetTags()
    {
        return _nuspecReader.GetTags();
    }
}
