/*
 * Immutable result of a NuGet cache cleanup: a message plus a success flag.
 */
namespace UiPath.Service.Api
{
    public record CleanNuGetCacheResult(string Message, bool IsSuccess);   
}
