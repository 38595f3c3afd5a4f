/*
 * String tags for busy state; only Project is defined.
 */
namespace UiPath.Studio.Contracts
{
    public static class KnownBusyTags
    {
        public const string Project = "Project";
    }
}
