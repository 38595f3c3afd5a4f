/*
 * Exposes a settable display name, shared by the decision, switch, merge and split wrappers.
 */
namespace System.Activities.Presentation.Common.Wrappers
{
    public interface IHasDisplayName
    {
        string DisplayName { get; set; }
    }
}
