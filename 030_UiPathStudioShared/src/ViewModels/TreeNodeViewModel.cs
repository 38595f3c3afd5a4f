/*
 * Represents one node of a view-model tree that wraps a TModel and holds the display state a tree
 * view binds to; each setter raises change notifications. Nodes added to Children get this node as
 * their Parent. Every change to Children re-raises FilteredChildren and re-announces the selection
 * of visible selected descendants, unless that is suspended. The context menu is rebuilt on each
 * opening from AddMenuItems overrides, and EnsureRefresh climbs the owner chain to refresh
 * ancestors. Icons, tooltips, badges and the action methods are hooks for derived nodes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media;
using UiPath.Shared;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.BaseClasses;
using UiPath.Studio.App.Collections;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Shared.Interfaces;
using UiPath.Studio.Shared.MVVM;
using UiPath.Studio.Shared.MVVM.Commands;

namespace UiPath.Studio.Shared.ViewModels
{
    public class TreeNodeViewModel<TModel> : NotifyPropertyChangedImpl, IAcceptTreeNodeViewModelVisitor, IContextMenuViewModel, IOwnable<TModel>
        where TModel : ITreeModel<TModel>
    {
        #region Private members

        private readonly IResourceIconsService _resourceIconsService;

        private string _displayName;
        private DrawingImage _icon;
        private bool _isEnabled;
        private bool _isExpanded;
        private bool _isSelected;
        private bool _isVisible;
        private bool _alwaysVisible;
        private bool _isDistinct;
        private TModel _model;
        private string _toolTip;
        private double _itemOpacity = 1;
        private double _iconOpacity = 1;
        private IOwnable<TModel> _owner;
        /// <summary>
        /// Set between SuspendUpdatingSelectedItem and ResumeUpdatingSelectedItem to skip selection
        /// refreshes during bulk child changes.
        /// </summary>
        private bool _updatingSelectedItemIsSuspended;

        #endregion

        #region Properties

        public NotifyCollectionChangedList<ImageSource> Badges { get; } = new NotifyCollectionChangedList<ImageSource>();
        #endregion

        public TreeNodeViewModel(TreeNodeViewModel<TModel> parent, TModel model, DrawingImage icon = null, IResourceIconsService resourceIconsService = null)
        {
            if (model == null) 
                throw new ArgumentNullException(nameof(model));

            IsEnabled = true;
            IsVisible = true;
            Model = model;
            // The display name is copied once from the model's name here.
            DisplayName = model.Name;
            Parent = parent;
            Icon = icon;
            MenuItems = new ObservableCollection<IContextMenuItemViewModel>();
            Children = new ExtendedObservableCollection<TreeNodeViewModel<TModel>>();
            // This subscription is what sets Parent on nodes added to Children later.
            Children.CollectionChanged += Children_CollectionChanged;
            _resourceIconsService = resourceIconsService;
        }

        #region Public Interface (IContextMenu)

        public int Index { get; set; }

        public ExtendedObservableCollection<TreeNodeViewModel<TModel>> Children { get; protected set; }

        public IEnumerable<TreeNodeViewModel<TModel>> FilteredChildren
        {
            // Re-evaluated on every enumeration, so it reflects each child's current IsVisible.
            get { return Children.Where(c => c.IsVisible); }
        }

        public ObservableCollection<IContextMenuItemViewModel> MenuItems { get; }

        public bool ContextMenuOpening()
        {
            // The menu is rebuilt from scratch on each opening, so its items reflect the node's
            // state at that moment.
            MenuItems.Clear();
            AddMenuItems();

            // Returning false tells the caller there is nothing to show.
            if (MenuItems?.Count == 0)
            {
                return false;
            }

            // Each Command-typed item re-queries CanExecute, so its enabled state is current when
            // the menu appears.
            foreach (var item in MenuItems)
            {
                if (item is ContextMenuItemViewModel menu)
                {
                    (menu?.Command as Command)?.RaiseCanExecuteChanged();
                }
            }

            return true;
        }

        public virtual void Execute() { }

        public virtual void Rename() { }

        public virtual void Delete() { }

        public virtual void DisplayHelp() { }
        #endregion

        #region Public Interface (ITreeNodeViewModel and others)
        public string DisplayName
        {
            get { return _displayName; }
            set { SetIfChanged(value, ref _displayName); }
        }

        public DrawingImage Icon
        {
            get
            {
                // Built lazily through the overridable GetIcon; when that returns null, it is
                // asked again on every read.
                if (_icon == null)
                {
                    _icon = GetIcon();
                }

                return _icon;
            }
            set { SetIfChanged(value, ref _icon); }
        }

        public double ItemOpacity
        {
            get { return _itemOpacity; }
            set { SetIfChanged(value, ref _itemOpacity); }
        }

        public double IconOpacity
        {
            get { return _iconOpacity; }
            set { SetIfChanged(value, ref _iconOpacity); }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { SetIfChanged(value, ref _isEnabled); }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { SetIfChanged(value, ref _isExpanded); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { 
                // Selecting a node expands only its direct parent; higher ancestors are not
                // expanded by this setter.
                if (SetIfChanged(value, ref _isSelected) && value)
                {
                    if (value && Parent != null)
                    {
                        Parent.IsExpanded = true;
                    }
                }
            }
        }

        public virtual bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                // An always-visible node ignores attempts to hide it.
                if (_alwaysVisible && !value)
                {
                    return;
                }

                SetIfChanged(value, ref _isVisible);

                // Hiding a node also clears its selection.
                if (!value)
                {
                    IsSelected = false;
                }
            }
        }

        public bool AlwaysVisible
        {
            get { return _alwaysVisible; }
            set { SetIfChanged(value, ref _alwaysVisible); }
        }

        public bool IsDistinct
        {
            get { return _isDistinct; }
            set { SetIfChanged(value, ref _isDistinct); }
        }

        public TModel Model
        {
            get { return _model; }
            set
            {
                _model = value;
                OnPropertyChanged(nameof(Model));
            }
        }

        public TreeNodeViewModel<TModel> Parent { get; protected set; }

        public IOwnable<TModel> Owner
        {
            get
            {
                // Without an explicit owner, the parent acts as owner, which lets EnsureRefresh
                // climb the tree.
                return _owner ?? Parent;
            }
            set
            {
                _owner = value;
            }
        }

        public string Tooltip
        {
            get { return _toolTip; }
            set
            {
                _toolTip = value;
                OnPropertyChanged(nameof(Tooltip));
            }
        }

        #endregion

        #region Internal members

        public void AcceptVisitor(ITreeNodeViewModelVisitor visitor)
        {
            visitor.Visit(this);
        }

        protected virtual void AddMenuItems() { }

        protected IContextMenuItemViewModel AddMenuItem(string header, ICommand command, object commandParameter = null, DrawingImage icon = null, string tooltip = null, bool isVisible = true, int index = -1)
        {
            var menuItem = new ContextMenuItemViewModel
            {
                Header = header,
                Command = command,
                CommandParameter = commandParameter,
                Icon = icon,
                Tooltip = tooltip,
                IsVisible = isVisible,
            };

            // An index of -1, or one at or past the end, appends. For example, with two items,
            // index 5 appends and index 1 inserts at the second position.
            if (index == -1 || MenuItems.Count <= index)
            {
                MenuItems.Add(menuItem);
            }
            else
            {
                MenuItems.Insert(index, menuItem);
            }
            return menuItem;
        }

        protected IContextMenuItemViewModel AddSeparator()
        {
            var menuItem = new ContextMenuSeparatorViewModel();
            MenuItems.Add(menuItem);
            return menuItem;
        }

        protected virtual DrawingImage GetIcon()
        {
            return null;
        }

        protected DrawingImage GetIcon(string iconKey)
        {
            if (string.IsNullOrEmpty(iconKey))
            {
                return null;
            }

            // Returns null when no icon service was passed to the constructor.
            return _resourceIconsService?.GetDrawingImageFromKey(iconKey);
        }

        //When we append a child we want to set it's parent to be ourselves
        private void Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only additions assign Parent, so removed nodes keep their old Parent. Every action,
            // including removes and resets, triggers the selection refresh.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var model in e.NewItems)
                {
                    (model as TreeNodeViewModel<TModel>).Parent = this;
                }
            }

            UpdateSelectedItem();
        }

        public void SuspendUpdatingSelectedItem()
        {
            _updatingSelectedItemIsSuspended = true;
        }

        public void ResumeUpdatingSelectedItem(bool forceUpdateSelectedItem)
        {
            _updatingSelectedItemIsSuspended = false;

            // Passing true runs one refresh now to cover the changes made while suspended.
            if (forceUpdateSelectedItem)
            {
                UpdateSelectedItem();
            }
        }

        private void UpdateSelectedItem()
        {
            if (_updatingSelectedItemIsSuspended) return;

            // The FilteredChildren notification makes bindings re-read the visible children before
            // the selection is re-announced.
            OnPropertyChanged(nameof(FilteredChildren));
            foreach (var child in FilteredChildren)
            {
                // For each descendant found selected, IsSelected is raised again and the callback
                // returns true; unselected ones return false. ConditionalWalkDown decides what
                // those results mean for the walk.
                child.ConditionalWalkDown(childVm =>
                {
                    if (childVm.IsSelected)
                    {
                        childVm.OnPropertyChanged(nameof(IsSelected));
                        return true;
                    }

                    return false;
                });
            }
        }
        #endregion

        #region updating tooltip
        public virtual Task UpdateToolTip()
        {
            return Task.CompletedTask;
        }

        public virtual Task UpdateBadgesAsync()
        {
            return Task.CompletedTask;
        }

        public virtual Task UpdateIsDistinct()
        {
            return Task.CompletedTask;
        }

        public virtual Task UpdateIconAsync()
        {
            return Task.CompletedTask;
        }

        public async Task BeginUpdateOverlays()
        {
            try
            {
                // Badge failures are traced under the method name instead of propagating to the
                // caller.
                await UpdateBadgesAsync();
            }
            catch (Exception ex)
            {
                ex.Trace(nameof(UpdateBadgesAsync));
            }
        }

        protected void EnsureRefresh()
        {
            // Starts at Owner, not at this node, and calls Refresh on every IRefreshable up the
            // chain until an owner is null.
            var parent = this.Owner;
            while (parent != null)
            {
                if (parent is IRefreshable refreshable)
                {
                    refreshable.Refresh();
                }

                parent = parent.Owner;
            }
        }

        public override string ToString()
        {
            // Returns the display name, which may be null.
            return DisplayName;
        }
        #endregion
    }
}
