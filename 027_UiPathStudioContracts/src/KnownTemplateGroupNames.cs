/*
 * Template group name constants; each value equals its field name, for example CodedWorkflows.
 */
namespace UiPath.Studio.Contracts
{
    public static class KnownTemplateGroupNames
    {
        public const string BasicWorkflows = "BasicWorkflows";
        public const string CodedWorkflows = "CodedWorkflows";
        public const string GlobalHandlers = "GlobalHandlers";
    }
}
