/*
 * Tree view model for a folder browser. OnRefresh runs under a busy indicator: it loads the root
 * folder from the provider and replaces the tree with a single root node built by the factory. It
 * then lets the base refresh run and finally selects the node whose path matches InitialPath. The
 * base class builds child nodes through OnCreateViewModel, which uses the same factory.
 * SelectedPath reports the selected model's path, or the empty string when nothing is selected.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using UiPath.Studio.Contracts;
using UiPath.Studio.Shared.Browser.Interfaces;
using UiPath.Studio.Shared.Browser.Models;
using UiPath.Studio.Shared.LocalizationResources;
using UiPath.Studio.Shared.MVVM.Commands.Interfaces;
using UiPath.Studio.Shared.ViewModels;

namespace UiPath.Studio.Shared.Browser.ViewModels
{
    public class BrowserViewModel : GenericTreeViewModel<FolderItem>
    {
        private readonly IBrowserItemsProvider _itemsSource;
        private readonly Func<TreeNodeViewModel<FolderItem>, FolderItem, FolderViewModel> _folderViewModelFactory;
        private readonly IBusyService _busyService;

        /// <summary>
        /// InitialPath is applied on the first refresh only; later refreshes leave the selection
        /// alone even if InitialPath changes.
        /// </summary>
        private bool _isInitialPathSet;

        public BrowserViewModel(IBrowserItemsProvider itemsSource, Func<TreeNodeViewModel<FolderItem>, FolderItem, FolderViewModel> folderViewModelFactory, IBusyService busyService, ICommandFactory commandFactory) : base(commandFactory)
        {
            _itemsSource = itemsSource;
            _folderViewModelFactory = folderViewModelFactory;
            _busyService = busyService;
        }

        public string InitialPath { get; set; }
        public string SelectedPath => SelectedItem?.Model?.Path ?? string.Empty;

        public override async Task OnRefresh()
        {
            // The busy scope is disposed even if loading throws.
            using (_busyService.Begin(strings.LoadingBusyMessage))
            {
                var rootFolderModel = await _itemsSource.GetRootFolderAsync();
                // A null parent marks this node as the root.
                var rootFolderViewModel = _folderViewModelFactory(null, rootFolderModel);
                TreeItems.Clear();
                TreeItems.Add(rootFolderViewModel);

                await base.OnRefresh();

                // Selection is attempted only after the base refresh has finished, over whatever
                // nodes GetAllNodes then returns.
                SetSelectedItem();
            }
        }

        protected override TreeNodeViewModel<FolderItem> OnCreateViewModel(FolderItem model, TreeNodeViewModel<FolderItem> parentViewModel)
        {
            return _folderViewModelFactory(parentViewModel, model);
        }

        private void SetSelectedItem()
        {
            if (_isInitialPathSet)
            {
                return;
            }

            // The flag is set before the checks, so an empty InitialPath or a path with no match
            // still uses up the one attempt.
            _isInitialPathSet = true;
            if (string.IsNullOrEmpty(InitialPath))
            {
                return;
            }

            // Matching is exact but ignores case, so "C:\Proj" selects a node whose path is
            // "c:\proj". If several nodes match, the first one wins.
            if (GetAllNodes().FirstOrDefault(node => node.Model.Path.Equals(InitialPath, StringComparison.InvariantCultureIgnoreCase)) is FolderViewModel selectedFolder)
            {
                selectedFolder.IsSelected = true;
            }
        }
    }
}
