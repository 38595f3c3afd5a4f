/*
 * Minimal wrapper contract that exposes the tags read from a nuspec.
 */
using System.Runtime.CompilerServices;

namespace UiPath.Studio.ProjectPackager.Wrappers;

public interface INuspecReader
{
    string GetTags();
}
