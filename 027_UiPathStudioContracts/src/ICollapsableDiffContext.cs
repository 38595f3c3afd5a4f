/*
 * Lets a diff view collapse or expand its content on request.
 */
namespace UiPath.Studio.Contracts
{
    public interface ICollapsableDiffContext
    {
        void CollapseContent();

        void ExpandContent();
    }
}
