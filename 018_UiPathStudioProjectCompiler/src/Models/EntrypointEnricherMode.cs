/*
 * Picks the generator: V1 uses the first, any other value the second.
 */
namespace UiPath.Studio.ProjectCompiler.Models;

public enum EntrypointEnricherMode
{
    V1, 
    V2
}
