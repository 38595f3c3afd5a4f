using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using UiPath.Studio.Analytics.Contracts;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.BaseClasses;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Shared.Analytics;
using UiPath.Studio.Shared.Interfaces;
using UiPath.Studio.Shared.MVVM;
using UiPath.Studio.Shared.MVVM.Commands;
using UiPath.Studio.Shared.MVVM.Commands.Interfaces;
using UiPath.Studio.App.Search;

namespace UiPath.Studio.Shared.ViewModels
{
    /// <summary>
    /// Generic TreeViewModel to be derived for your own needs.
    /// Holds TreeNodeViewModel's
    /// Offers refresh, element manipulation, drag/drop support and basic behavior such as Collapse/Expand all and commands for
    /// element manipulation.
    /// TreeViewModel<TModel> uses TModel which is your business object model that TreeViewModel presents in the form of 
    /// TreeNodeViewModel's
    /// </summary>
    public abstract class GenericTreeViewModel<TModel> : NotifyPropertyChangedImpl, IInteractActiveItemViewModel, ISearchableViewModel, ITreeDragEvents, IOwnable<TModel>, IRefreshable, ISelectableItemViewModel<TreeNodeViewModel<TModel>>
        where TModel : class, ITreeModel<TModel>
    {
        protected string _searchString = string.Empty;
        protected string _searchStringWithoutSpaces = string.Empty;
        readonly Dictionary<TreeNodeViewModel<TModel>, bool> _beforeSearchTreeExpandedSnapshot = new Dictionary<TreeNodeViewModel<TModel>, bool>();
        protected string _previousSearchString = string.Empty;
        private bool _isLoading;
        private bool _hasSearchResults = false;
        private int _lastIndex = 0;
        private TreeNodeViewModel<TModel> _selectedItem;

        protected GenericTreeViewModel(ICommandFactory commandFactory)
        {
            TreeItems = new ExtendedObservableCollection<TreeNodeViewModel<TModel>>();
            RefreshCommand = commandFactory
                .CreateTaskCommand(OnRefresh, CanRefresh)
                .WithAnalytics("GenericTreeRefresh", null, true, () => GetType().Name);
            ExpandAllCommand = commandFactory
                .CreateCommand(OnExpandAll, CanExpandAll)
                .WithAnalytics("GenericTreeExpandAll", null, true, () => GetType().Name);
            CollapseAllCommand = commandFactory
                .CreateCommand(OnCollapseAll, CanCollapseAll)
                .WithAnalytics("GenericTreeCollapseAll", null, true, () => GetType().Name);
            StartSearchCommand = commandFactory
                .CreateCommand<string>(SearchFor, CanStartSearch)
                .WithAnalytics("GenericTreeStartSearch", null, true, _ => GetType().Name);
            Filters = new List<TreeNodeOperations.ShouldStopAction<TModel>>
            {
                node => FilterNode(node, FilterBySearchString, FilterBySearchStringStopCondition, FilterBySearchStringCallback)
            };
            IsLoading = false;
        }

        /// <summary>
        /// Collapses all nodes down from the ones in the first root visible node to the deepest leaf.
        /// If a node is not expanded then this node and all nodes under it are not collapsed.
        /// </summary>
        public Command CollapseAllCommand { get; }

        /// <summary>
        /// Expands all nodes, at least up to the items that are visible and expanded.
        /// </summary>
        public Command ExpandAllCommand { get; }

        /// <summary>
        /// Command which starts the search methods
        /// </summary>
        public Command<string> StartSearchCommand { get; }

        public bool? ShowNoResultsTemplate { get => HasActiveSearch && !_hasSearchResults; }

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;
                OnPropertyChanged(nameof(IsLoading));
                UpdateCommands();
            }
        }


        public TaskCommand RefreshCommand { get; }

        public string SearchString
        {
            get => _searchString;
            set
            {
                _searchString = value;
                OnPropertyChanged(nameof(SearchString));
            }
        }

        public TreeNodeViewModel<TModel> SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (value != _selectedItem)
                {
                    _selectedItem = value;
                    OnPropertyChanged(nameof(SelectedItem));
                }
            }
        }

        public ExtendedObservableCollection<TreeNodeViewModel<TModel>> TreeItems { get; }

        /// <summary>
        /// Exposes the visible children that are TreeViewModels.
        /// Uses LINQ Casting to exposes them as TreeViewModel.
        /// </summary>
        public IEnumerable<TreeNodeViewModel<TModel>> FilteredChildren
        {
            get => TreeItems.Where(i => i.IsVisible);
        }

        public bool HasActiveSearch
        {
            get
            {
                return !string.IsNullOrEmpty(_searchStringWithoutSpaces);
            }
        }

        public virtual IOwnable<TModel> Owner => null;

        /// <summary>
        /// Creates a default implementation of a TreeNodeViewModel
        /// </summary>
        protected TreeNodeViewModel<TModel> CreateNode(TModel model, TreeNodeViewModel<TModel> parent)
        {
            return CreateViewModelInternal(model, parent);
        }

        /// <summary>
        /// Refreshes the tree by syncing the TreeNodeViewModel hierarchy with the actual TModel data hierarchy.
        /// </summary>

        public virtual Task OnRefresh()
        {
            foreach (var root in TreeItems)
            {
                root.SyncChildrenDepthFirst(CreateNode);
            }
            FilterItems();
            return Task.FromResult(true);
        }

        /// <summary>
        /// Called whenever a node's should be executed
        /// </summary>
        protected virtual void OnExecuteItem(TreeNodeViewModel<TModel> item)
        {
            // empty for children.
        }

        /// <summary>
        /// Called whenever a node's should be renamed
        /// </summary>
        protected virtual void OnRenameItem(TreeNodeViewModel<TModel> item)
        {
            // empty for children.
        }

        /// <summary>
        /// Called whenever a node's should be deleted
        /// </summary>
        protected virtual void OnDeleteItem(TreeNodeViewModel<TModel> item)
        {
            // empty for children.
        }

        /// <summary>
        /// Called whenever a node's help should shown
        /// </summary>
        protected virtual void OnDisplayHelpItem(TreeNodeViewModel<TModel> item)
        {
            // empty for children.
        }

        protected virtual bool CanCollapseAll()
        {
            return !IsLoading;
        }

        /// <summary>
        /// Decides whether it's allowed to expand all or not.
        /// Should evaluate commands and checkbox states, etc.
        /// </summary>
        /// <returns>A boolean value specifying whether a node can be expanded or not</returns>
        protected virtual bool CanExpandAll()
        {
            return !IsLoading;
        }

        protected virtual bool CanRefresh()
        {
            return !IsLoading;
        }

        protected virtual bool CanStartSearch(string nothing)
        {
            return !IsLoading;
        }

        /// <summary>
        /// Returns all nodes of the tree
        /// </summary>
        public IEnumerable<TreeNodeViewModel<TModel>> GetAllNodes()
        {
            return TreeItems
                .SelectMany(root => TreeNodeOperations.GetAllChildren(root).Concat(new[] { root }))
                .Distinct();
        }

        /// <summary>
        /// Called whenever collapse all is pressed.
        /// Collapse all nodes from the ones in roots down to the deepest leaf.
        /// </summary>
        protected virtual void OnCollapseAll()
        {
            foreach (var node in TreeItems)
            {
                node.WalkDown(n => { n.IsExpanded = false; });
            }
        }

        /// <summary>
        /// Called whenever expand all is executed
        /// </summary>
        protected virtual void OnExpandAll()
        {
            foreach (var node in TreeItems)
            {
                node.WalkDown(n => { n.IsExpanded = true; });
            }
        }
        /// <summary>
        /// Marks the index of the node
        /// </summary>
        protected virtual void OnNodeCreated(TreeNodeViewModel<TModel> nodeViewModel)
        {
            nodeViewModel.Index = _lastIndex++;
        }

        /// <summary>
        /// Initiates node drag via mouse
        /// </summary>
        /// <param name="draggedObjectViewModel">The node to be dragged</param>
        /// <param name="draggedDataObject">The data object to be transferred during drag</param>
        public virtual DragDropEffects OnBeginDrag(object draggedObjectViewModel, IDataObject draggedDataObject)
        {
            return DragDropEffects.None;
        }
        /// <summary>
        /// Event generated when dragging using the mouse
        /// </summary>
        /// <param name="draggedDataObject">The data object to be transferred during a drag and drop operation.</param>
        /// <param name="targetElementViewModel">TreeNodeViewModel represents target to be dropped on.</param>
        /// <returns>DragDropEffects specifying what effects are possible.</returns>
        public virtual DragDropEffects OnDragOver(IDataObject draggedDataObject, object targetElementViewModel)
        {
            return DragDropEffects.None;
        }

        /// <summary>
        /// Drop element via mouse
        /// </summary>
        /// <param name="draggedDataObject">The data the drop has</param>
        /// <param name="targetElementViewModel">TreeNodeViewModel represents target to be dropped on.</param>
        public virtual Task OnDrop(IDataObject draggedDataObject, object targetElementViewModel)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// It is a virtual method since providing a proper implementation is dependent on the
        /// derived class.
        /// </summary>
        /// <param name="searchString">Untrimmed search string</param>
        public virtual void SearchFor(string searchString)
        {
            SearchString = searchString;
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return;
            }
            _searchStringWithoutSpaces = SearchString.StripWhitespaces();

            if (string.Compare(_searchStringWithoutSpaces, _previousSearchString, StringComparison.OrdinalIgnoreCase) != 0)
            {
                _previousSearchString = _searchStringWithoutSpaces;
                FilterItems();
            }
        }

        /// <summary>
        /// Public method, called when search is done.
        /// </summary>
        public void ClearSearch()
        {
            TreeItems.ForEach(root =>
            {
                root.WalkDown(node =>
                {
                    node.IsVisible = true;
                    if (_beforeSearchTreeExpandedSnapshot.TryGetValue(node, out bool value))
                    {
                        node.IsExpanded = value;
                    }
                });
            });

            _beforeSearchTreeExpandedSnapshot.Clear();
            _searchStringWithoutSpaces = string.Empty;
            _hasSearchResults = true;
            _previousSearchString = string.Empty;
            UpdateFilterResults();
        }

        protected virtual void FilterItems()
        {
            TreeItems.ForEach(root =>
            {
                root.WalkDown(node =>
                {
                    node.IsVisible = true;
                    if (!_beforeSearchTreeExpandedSnapshot.ContainsKey(node))
                    {
                        _beforeSearchTreeExpandedSnapshot.Add(node, node.IsExpanded);
                    }
                });
            });

            _hasSearchResults = false;
            foreach (var filter in Filters)
            {
                TreeItems.ForEach(root =>
                {
                    root.ConditionalWalkDown(filter);
                });
            }
            UpdateFilterResults();
        }

        protected void UpdateFilterResults()
        {
            OnPropertyChanged(nameof(FilteredChildren));
            OnPropertyChanged(nameof(ShowNoResultsTemplate));
        }

        protected IList<TreeNodeOperations.ShouldStopAction<TModel>> Filters { get; }

        protected bool FilterNode(TreeNodeViewModel<TModel> node, Func<TreeNodeViewModel<TModel>, bool> condition, Func<TreeNodeViewModel<TModel>, bool, bool> shouldStopCondition,
            Action<TreeNodeViewModel<TModel>, bool> callback)
        {
            if (!node.IsVisible)
            {
                return false;
            }
            var conditionResult = condition(node);
            callback(node, conditionResult);
            return shouldStopCondition(node, conditionResult);
        }

        protected virtual bool FilterBySearchStringStopCondition(TreeNodeViewModel<TModel> node, bool conditionResult) => !HasActiveSearch | conditionResult;

        protected virtual void FilterBySearchStringCallback(TreeNodeViewModel<TModel> node, bool conditionResult)
        {
            if (conditionResult)
            {
                _hasSearchResults = true;
                node.WalkUp(n => {
                    n.IsExpanded = n.IsVisible = true;
                });
            }
            else
            {
                node.IsVisible = false;
            }
        }

        protected virtual bool FilterBySearchString(TreeNodeViewModel<TModel> node) =>
                node.DisplayName.StripWhitespaces().IndexOf(_searchStringWithoutSpaces, StringComparison.InvariantCultureIgnoreCase) > -1
                || FuzzySearch.IsFuzzyEqual(node.DisplayName, _searchString, out _, SearchOptions.Default, 0.89, 0.8);

        /// <summary>
        /// Raises CanExecuteChanged on the tree commands.
        /// </summary>
        protected virtual void UpdateCommands()
        {
            RefreshCommand?.RaiseCanExecuteChanged();
            CollapseAllCommand?.RaiseCanExecuteChanged();
            ExpandAllCommand?.RaiseCanExecuteChanged();
            StartSearchCommand?.RaiseCanExecuteChanged();
        }

        private static IList<TreeNodeViewModel<TModel>> Sanitize(System.Collections.IList list) => list?.OfType<TreeNodeViewModel<TModel>>().ToList()
                                                                           ?? Enumerable.Empty<TreeNodeViewModel<TModel>>().ToList();

        private static bool AreSame(IList<TreeNodeViewModel<TModel>> firstList, IList<TreeNodeViewModel<TModel>> secondList)
        {
            if (firstList.Count == secondList.Count)
            {
                var isEqual = true;
                for (var index = 0; index < firstList.Count; index++)
                {
                    if (!ReferenceEquals(firstList[index], secondList[index]))
                    {
                        isEqual = false;
                        break;
                    }
                }
                return isEqual;
            }

            return false;
        }

        private TreeNodeViewModel<TModel> CreateViewModelInternal(TModel model, TreeNodeViewModel<TModel> parentViewModel)
        {
            var nodeViewModel = OnCreateViewModel(model, parentViewModel);
            OnNodeCreated(nodeViewModel);

            return nodeViewModel;
        }
        protected abstract TreeNodeViewModel<TModel> OnCreateViewModel(TModel model, TreeNodeViewModel<TModel> parentViewModel);

        public void ExecuteItem(object item)
        {
            if (item is TreeNodeViewModel<TModel> node)
            {
                OnExecuteItem(node);
            }
        }

        public void DeleteItem(object item)
        {
            if (item is TreeNodeViewModel<TModel> node)
            {
                OnDeleteItem(node);
            }
        }

        public void RenameItem(object item)
        {
            if (item is TreeNodeViewModel<TModel> node)
            {
                OnRenameItem(node);
            }
        }

        public void DisplayHelpForItem(object item)
        {
            if (item is TreeNodeViewModel<TModel> node)
            {
                OnDisplayHelpItem(node);
            }
        }

        public void Refresh()
        {
            OnRefresh();
        }

        protected void ExpandNodes(int level = 1)
        {
            ExpandNodes(TreeItems, level);
        }

        protected void ExpandNodes(IEnumerable<TreeNodeViewModel<TModel>> nodes, int level, bool isExpanded = true)
        {
            if (level == 0 || nodes == null)
            {
                return;
            }

            foreach (var node in nodes)
            {
                node.IsExpanded = isExpanded;
                ExpandNodes(node.Children, level - 1, isExpanded);
            }
        }
    }
}
