/*
 * Specialises the tree search location for a view model that can also be activated. Focusing a
 * result first calls Activate and then runs the base reveal-and-select logic. Because the base
 * ExecuteResult calls the virtual FocusResult, executing a result also activates the view model.
 */
using System;
using System.Threading.Tasks;
using UiPath.Studio.Shared.Interfaces;
using UiPath.Studio.Shared.ViewModels;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Interfaces;

namespace UiPath.Studio.Shared.Search
{
    public class ToolWindowTreeSearchLocation<TViewModel, T> : GenericTreeSearchLocation<T> where TViewModel : GenericTreeViewModel<T>, ITriggerActivate
        where T : class, ITreeModel<T>
    {
        private readonly TViewModel _viewModel;

        public ToolWindowTreeSearchLocation(TViewModel viewModel, SearchResultType searchResultType, Func<(TreeNodeViewModel<T>, SearchParameters), SearchResult> getResult) : base(viewModel, searchResultType, getResult)
        {
            _viewModel = viewModel;
        }

        public override Task<bool> FocusResult(SearchResultId searchResultId)
        {
            _viewModel.Activate();
            return base.FocusResult(searchResultId);
        }
    }
}
