/*
 * Defines a Studio window whose location, minimized state, inner position and sizes are given per
 * layout type, with a close permission and focus.
 */
using System.Windows;

namespace UiPath.Studio.Contracts
{
    public interface IToolWindow : IStudioWindow
    {
        bool AllowClose { get; }
        ToolLocation GetLocation(LayoutType layout);
        bool IsMinimized(LayoutType layout);
        int GetInnerPosition(LayoutType layout);
        Size GetMinimumSize(LayoutType layout);
        Size GetDockedSize(LayoutType layout);

        void Focus();
    }
}
