/*
 * Turns a GenericTreeViewModel into a search source. A caller-supplied function runs over every
 * tree node to build results, and a result id is later mapped back to a node in order to focus it,
 * execute it or fetch its icon. GetNode parses the id as the node's Index in decimal, so getResult
 * has to produce ids in that form for a result to be found again. The search runs synchronously
 * and hands back an already completed task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Shared;
using UiPath.Studio.Shared.ViewModels;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Interfaces;

namespace UiPath.Studio.Shared.Search
{
    public class GenericTreeSearchLocation<T> : ISearchLocation where T : class, ITreeModel<T>
    {
        private readonly GenericTreeViewModel<T> _treeViewModel;
        /// <summary>
        /// The function receives the node and the search parameters as one tuple. Returning null
        /// means the node does not match, and it is skipped.
        /// </summary>
        private readonly Func<(TreeNodeViewModel<T>, SearchParameters), SearchResult> _getResult;

        public SearchResultType ReturnedResultTypes { get; }

        public GenericTreeSearchLocation(GenericTreeViewModel<T> treeViewModel,
            SearchResultType returnedResultType,
            Func<(TreeNodeViewModel<T>, SearchParameters), SearchResult> getResult)
        {
            _treeViewModel = treeViewModel ?? throw new ArgumentNullException(nameof(treeViewModel));
            _getResult = getResult;
            ReturnedResultTypes = returnedResultType;
        }

        public Task GetSearchResults(SearchParameters searchParameters, NotifiableConcurrentBag<SearchResult> results, CancellationToken ct)
        {
            // The search is skipped when the text is blank, or when the requested result types
            // share no flag with this location's types, that is, when the bitwise AND is zero.
            if (!string.IsNullOrWhiteSpace(searchParameters.SearchString) && (searchParameters.SearchResultType & ReturnedResultTypes) != 0)
            {
                results.AddRange(GetResults(searchParameters, ct));
            }

            return Task.CompletedTask;
        }

        private IEnumerable<SearchResult> GetResults(SearchParameters searchParameters, CancellationToken ct)
        {
            List<SearchResult> results = new List<SearchResult>();
            foreach (var node in _treeViewModel.GetAllNodes())
            {
                // Cancellation stops the walk but keeps the results gathered so far, which are
                // still sorted and added.
                if (ct.IsCancellationRequested)
                    break;

                var item = _getResult((node, searchParameters));

                if (item != null)
                    results.Add(item);
            }

            // Results are sorted by descending relevance, so scores 0.4, 0.9 and 0.7 come back as
            // 0.9, 0.7, 0.4.
            return results.OrderByDescending(r => r.Relevance);
        }

        public virtual Task<bool> FocusResult(SearchResultId searchResultId)
        {
            // The tree search is reset with an empty string and the current selection is cleared
            // before the target node is selected.
            _treeViewModel.SearchFor(string.Empty);
            if (_treeViewModel.SelectedItem != null)
                _treeViewModel.SelectedItem.IsSelected = false;

            var node = GetNode(searchResultId);

            if (node != null)
                Focus(node);

            // This always reports true, even when the id did not resolve to a node.
            return Task.FromResult(true);
        }

        public virtual Task<bool> ExecuteResult(SearchResultId searchResultId)
        {
            // The node is focused first and then looked up again. The returned flag is false only
            // when no node has that index.
            FocusResult(searchResultId);
            var node = GetNode(searchResultId);
            if (node != null)
                _treeViewModel.ExecuteItem(node);

            return Task.FromResult(node != null);
        }

        private TreeNodeViewModel<T> GetNode(SearchResultId searchResultId)
        {
            // An id that is not numeric fails TryParse and yields null. If several nodes share an
            // Index, the first one wins.
            var success = int.TryParse(searchResultId.Id, out var resultId);
            if (success)
                return _treeViewModel.GetAllNodes().FirstOrDefault(n => n.Index == resultId);

            return null;
        }

        private void Focus(TreeNodeViewModel<T> nodeViewModel)
        {
            // Only visible nodes are revealed. For such a node, IsExpanded and IsVisible are set
            // to true on each node WalkUp visits, and then the node itself is selected.
            if (nodeViewModel.IsVisible)
            {
                TreeNodeOperations.WalkUp(nodeViewModel, n => n.IsExpanded = n.IsVisible = true);
                nodeViewModel.IsSelected = true;
            }
        }

        public System.Windows.Media.DrawingImage GetIcon(SearchResult searchResult)
        {
            var node = GetNode(searchResult.Id);

            if (node != null)
            {
                // This repeats the parse and lookup already done by GetNode, so it finds the same
                // node and returns its Icon, or null.
                int.TryParse(searchResult.Id.Id, out var itemIndex);
                var nodeViewModel = _treeViewModel.GetAllNodes().FirstOrDefault(n => n.Index == itemIndex);

                return nodeViewModel?.Icon;
            }

            return null;
        }
    }
}
