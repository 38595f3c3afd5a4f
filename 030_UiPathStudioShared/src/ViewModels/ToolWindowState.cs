/*
 * Initial placement of a tool window: its side, a minimized flag, its position within that side,
 * an optional docked size and a minimum size. Factory methods cover the common right, left and
 * bottom placements.
 */
using System.Windows;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Shared.ViewModels
{
    public class ToolWindowState
    {
        private static readonly Size DefaultMinimumSize = new Size(120d, 120d);

        /// <summary>
        /// Defaults are no location, not minimized, position 0, no docked size and a 120 by 120
        /// minimum.
        /// </summary>
        public ToolLocation Location { get; set; } = ToolLocation.None;
        public bool IsMinimized { get; set; }
        public int InnerPosition { get; set; }
        /// <summary>
        /// Null means no explicit size, and ToolWindowBase.SetInitialState then fills one from the
        /// location.
        /// </summary>
        public Size? DockedSize { get; set; }
        public Size MinimumSize { get; set; } = DefaultMinimumSize;

        public static ToolWindowState CreateRight(int innerPosition = 0)
        {
            return new ToolWindowState
            {
                Location = ToolLocation.Right,
                IsMinimized = false,
                InnerPosition = innerPosition
            };
        }

        /// <summary>
        /// InnerPosition keeps its default of 0, the same value the other minimized factories set
        /// explicitly.
        /// </summary>
        public static ToolWindowState CreateRightMinimized()
        {
            return new ToolWindowState
            {
                Location = ToolLocation.Right,
                IsMinimized = true,
            };
        }

        public static ToolWindowState CreateLeft(int innerPosition = 0)
        {
            return new ToolWindowState
            {
                Location = ToolLocation.Left,
                IsMinimized = false,
                InnerPosition = innerPosition
            };
        }

        public static ToolWindowState CreateLeftMinimized()
        {
            return new ToolWindowState
            {
                Location = ToolLocation.Left,
                IsMinimized = true,
                InnerPosition = 0
            };
        }

        /// <summary>
        /// The only factory that places a window at the bottom, which ToolWindowBase sizes as
        /// landscape.
        /// </summary>
        public static ToolWindowState CreateBottomMinimized()
        {
            return new ToolWindowState
            {
                Location = ToolLocation.Bottom,
                IsMinimized = true,
                InnerPosition = 0
            };
        }
    }
}
