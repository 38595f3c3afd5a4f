/*
 * Base for docked tool windows that keeps one initial state per LayoutType value. The constructor
 * fills every layout with a default ToolWindowState so the getters find a key. Subclasses replace
 * entries through SetInitialState, which fills a missing docked size from the window's side before
 * storing the state. Focus activates the window only once it is hosted in a docking site.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using UiPath.Studio.Contracts;
using ActiproSoftware.Windows.Controls.Docking;

namespace UiPath.Studio.Shared.ViewModels
{
    public class ToolWindowBase : StudioWindowBase, IToolWindow
    {
        protected static readonly Size DefaultLandscapeDockedSize = new Size(300d, 250d);
        protected static readonly Size DefaultPortraitDockedSizeLarge = new Size(450d, 250d);
        protected static readonly Size DefaultPortraitDockedSize = new Size(250d, 250d);

        protected static readonly ToolLocation[] _portraitWindowSizeLocations = new[]
        {
            ToolLocation.Left, ToolLocation.Right
        };

        public virtual bool AllowClose { get; protected set; }

        private readonly Dictionary<LayoutType, ToolWindowState> _initialStatesDictionary;

        public ToolWindowBase()
        {
            _initialStatesDictionary = new Dictionary<LayoutType, ToolWindowState>();

            // Enum.GetValues covers every LayoutType member, so any defined layout passed to the
            // getters finds an entry.
            foreach (var type in (LayoutType[]) Enum.GetValues(typeof(LayoutType)))
            {
                _initialStatesDictionary[type] = new ToolWindowState();
            }
        }

        public ToolLocation GetLocation(LayoutType layout)
        {
            return _initialStatesDictionary[layout].Location;
        }

        public bool IsMinimized(LayoutType layout)
        {
            return _initialStatesDictionary[layout].IsMinimized;
        }

        public int GetInnerPosition(LayoutType layout)
        {
            return _initialStatesDictionary[layout].InnerPosition;
        }

        public System.Windows.Size GetMinimumSize(LayoutType layout)
        {
            return _initialStatesDictionary[layout].MinimumSize;
        }

        public Size GetDockedSize(LayoutType layout)
        {
            // States never set through SetInitialState keep a null docked size, so they fall back
            // to the smaller portrait size.
            return _initialStatesDictionary[layout].DockedSize ?? DefaultPortraitDockedSize;
        }

        public void Focus()
        {
            // The content must sit inside a docking ToolWindow attached to both a dock site and a
            // dock host. Otherwise the call does nothing.
            if (WindowContent?.Parent is ToolWindow window && window.DockSite != null && window.DockHost != null)
            {
                window.Activate(true);
            }
        }

        protected void SetInitialState(LayoutType layout, ToolWindowState state)
        {
            if (state == null)
            {
                throw new ArgumentNullException(nameof(state));
            }

            // The caller's state object is modified in place before it is stored.
            EnforceDockedSize(layout, state);
            _initialStatesDictionary[layout] = state;
        }

        private void EnforceDockedSize(LayoutType layout, ToolWindowState state)
        {
            if(state.DockedSize.HasValue)
            {
                return;
            }

            if(_portraitWindowSizeLocations.Contains(state.Location))
            {
                // Example: a left-docked state gets 450 by 250 in the Default layout and 250 by
                // 250 in any other layout. A bottom-docked state gets 300 by 250.
                state.DockedSize = layout == LayoutType.Default? DefaultPortraitDockedSizeLarge : DefaultPortraitDockedSize;
            }
            else
            {
                state.DockedSize = DefaultLandscapeDockedSize;
            }
        }
    }
}
