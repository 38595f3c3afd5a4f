/*
 * Keeps an editable list of items alongside a separate editor instance, and the two are only ever
 * synced by copying. Selecting an item clones it into EditorItem through CreateNewItem and
 * CopyFrom. Update copies the editor back onto the selection. Add appends a new item copied from
 * the editor and selects it. IsUpdateMode tells editing an existing item apart from composing a
 * new one, and errors are read through IDataErrorInfo only when TItem implements it. Property
 * changes on attached items re-query the Add and Update commands and are forwarded through
 * OnItemPropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.BaseClasses;
using UiPath.Studio.Shared.MVVM.Commands;
using UiPath.Studio.Shared.MVVM.Commands.Interfaces;

namespace UiPath.Studio.Shared.ViewModels
{
    public abstract class ItemsManager<TItem> : NotifyPropertyChangedImpl where TItem : ICopyFrom<TItem>
    {
        protected readonly ICommandFactory _commandFactory;

        /// <summary>
        /// Default addMode or updateMode?
        /// </summary>
        private bool _isUpdateMode;

        public ItemsManager(ICommandFactory commandFactory)
        {
            _commandFactory = commandFactory;

            AddItemCommand = _commandFactory.CreateCommand(AddExecute, AddCanExecute);
            UpdateItemCommand = _commandFactory.CreateCommand(UpdateExecute, UpdateCanExecute);
            RemoveItemCommand = _commandFactory.CreateCommand(RemoveExecute, RemoveCanExecute);
            MoveUpCommand = _commandFactory.CreateCommand(MoveUpExecute, MoveUpCanExecute);
            MoveDownCommand = _commandFactory.CreateCommand(ModeDownExecute, MoveDownCanExecute);
        }

        /// <summary>
        /// Starts with an empty handler so HandleItemPropertyChanged can invoke it without a null
        /// check.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> OnItemPropertyChanged = (sender, e) => {};

        public ObservableCollection<TItem> Items { get; } = new ObservableCollection<TItem>();

        public string AddCommandCaption => LocalizationResources.strings.Add;

        public Command AddItemCommand { get; }

        /// <summary>
        /// Currently edited item
        /// </summary>
        private TItem _editorItem;

        public TItem EditorItem
        {
            get => _editorItem;
            set
            {
                var oldItem = _editorItem;
                // Work happens only when SetIfChanged reports a change: commands are re-queried
                // and the PropertyChanged handler moves from the old editor instance to the new
                // one, so typing into the editor keeps Add and Update enabled or disabled by its
                // current error.
                if (SetIfChanged(value, ref _editorItem))
                {
                    InvalidateCommands();

                    if (oldItem != null)
                    {
                        DetachEvents(oldItem);
                    }

                    if (_editorItem != null)
                    {
                        AttachEvents(_editorItem);
                    }
                }
            }
        }

        public bool IsUpdateMode
        {
            get => _isUpdateMode;
            set => SetIfChanged(value, ref _isUpdateMode);
        }

        public Command MoveDownCommand { get; }

        public Command MoveUpCommand { get; }

        public Command RemoveItemCommand { get; }

        /// <summary>
        /// Currently selected item.
        /// </summary>
        private TItem _selectedItem;

        public TItem SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (SetIfChanged(value, ref _selectedItem))
                {
                    InvalidateCommands();
                    // Setting the selection to default, as StartAdd does, leaves the editor alone
                    // because UpdateEditorFromSelectedItem returns early on null.
                    UpdateEditorFromSelectedItem();
                }
            }
        }

        public string UpdateCommandCaption => LocalizationResources.strings.Update;

        public Command UpdateItemCommand { get; }

        /// <summary>
        /// When no item reports an error, or TItem does not implement IDataErrorInfo,
        /// FirstOrDefault yields the default tuple: a default item and a null error.
        /// </summary>
        public (TItem first, string error) GetFirstError() => Items.OfType<IDataErrorInfo>()
                        .Select(item => (first: (TItem)item, error: item.Error))
                        .Where(pair => !string.IsNullOrEmpty(pair.error))
                        .FirstOrDefault();

        /// <summary>
        /// Each item is created through Add so its events are attached, then filled by
        /// initViewModel. The first item is selected, which clones it into the editor in update
        /// mode. With an empty modelItems the manager switches to add mode with a fresh editor
        /// instead.
        /// </summary>
        public void Init<TModel>(
            IReadOnlyCollection<TModel> modelItems,
            Action<TModel, TItem> initViewModel)
        {
            Items.Clear();

            foreach (TModel modelItem in modelItems)
            {
                TItem newItem = Add();
                initViewModel(modelItem, newItem);
            }

            SelectedItem = Items.FirstOrDefault();
            if (SelectedItem == null)
            {
                StartAdd();
            }
        }

        /// <summary>
        /// Clears the selection and creates a new item in the editor, settingss the right commands.
        /// </summary>
        public void StartAdd()
        {
            // The selection is cleared before the editor is replaced, so nothing copies the old
            // selection over the new item. IsUpdateMode false then makes AddCanExecute check the
            // editor's own error.
            SelectedItem = default(TItem);
            EditorItem = CreateNewItem();
            IsUpdateMode = false;
        }

        protected abstract TItem CreateNewItem();

        protected virtual bool RemoveCanExecute() => SelectedItem != null;

        private TItem Add()
        {
            TItem editorItem = CreateNewItem();
            AttachEvents(editorItem);
            Items.Add(editorItem);
            return editorItem;
        }

        /// <summary>
        /// In update mode an invalid editor does not block Add, because the editor only holds a
        /// copy of an existing item.
        /// </summary>
        protected virtual bool AddCanExecute()
        {
            // Cannot add when in an "edit mode" with an invalid item
            if (!IsUpdateMode && HasEditorError())
            {
                return false;
            }

            // Cannot add if one our items has an error, otherwise we could get into a loop:
            // items have an error state and the editor is valid, then when adding the editor would become invalid
            if (typeof(IDataErrorInfo).IsAssignableFrom(typeof(TItem)))
            {
                if (Items.Any(item => !string.IsNullOrEmpty(((IDataErrorInfo)item).Error)))
                {
                    return false;
                }
            }

            return EditorItem != null;
        }

        // Add currently edited item to the items list
        // Add, and select it to edit
        private void AddExecute()
        {
            // The new item takes the editor's values, and selecting it clones it back into a fresh
            // editor in update mode, so later edits reach it only through Update.
            var item = Add();
            item.CopyFrom(EditorItem);
            SelectedItem = item;

            InvalidateCommands();
        }

        private void AttachEvents(TItem item)
        {
            if (item is NotifyPropertyChangedImpl onPropertyChanged)
            {
                onPropertyChanged.PropertyChanged += HandleItemPropertyChanged;
            }
        }

        private void DetachEvents(TItem item)
        {
            if (item is NotifyPropertyChangedImpl onPropertyChanged)
            {
                onPropertyChanged.PropertyChanged -= HandleItemPropertyChanged;
            }
        }

        private void HandleItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Add and Update are re-queried here, since their CanExecute depends on item and
            // editor error state while the move and remove checks depend on selection and
            // position.
            AddItemCommand.RaiseCanExecuteChanged();
            UpdateItemCommand.RaiseCanExecuteChanged();

            OnItemPropertyChanged(sender, e);
        }

        /// <summary>
        /// Returns false when there is no editor or TItem lacks IDataErrorInfo, so editor
        /// validation only applies to types that report errors.
        /// </summary>
        private bool HasEditorError()
        {
            if (EditorItem == null)
            {
                return false;
            }

            if (!(typeof(IDataErrorInfo).IsAssignableFrom(typeof(TItem))))
            {
                return false;
            }

            var editorItem = (IDataErrorInfo)EditorItem;
            return !string.IsNullOrEmpty(editorItem.Error);
        }

        private void InvalidateCommands()
        {
            MoveDownCommand.RaiseCanExecuteChanged();
            MoveUpCommand.RaiseCanExecuteChanged();
            RemoveItemCommand.RaiseCanExecuteChanged();
            AddItemCommand.RaiseCanExecuteChanged();
            UpdateItemCommand.RaiseCanExecuteChanged();
        }

        private void ModeDownExecute()
        {
            // MoveDownCanExecute keeps the selection off the last position, so index + 1 stays in
            // range; with three items and the selection at 1, it moves to 2.
            var index = Items.IndexOf(SelectedItem);
            Items.Move(index, index + 1);

            InvalidateCommands();
        }

        private bool MoveDownCanExecute() => SelectedItem != null && Items.IndexOf(SelectedItem) < Items.Count - 1;

        private bool MoveUpCanExecute() => SelectedItem != null && Items.IndexOf(SelectedItem) > 0;

        private void MoveUpExecute()
        {
            var index = Items.IndexOf(SelectedItem);
            Items.Move(index, index - 1);

            InvalidateCommands();
        }

        private void Remove(TItem item)
        {
            // Remove the item from list
            DetachEvents(SelectedItem);
            // The position of the current selection decides which neighbour is selected next. With
            // three items, removing index 2 leaves Count 2 and selects Min(1, 2) = 1, the new last
            // item; removing index 0 selects the former second item.
            var index = Items.IndexOf(SelectedItem);
            Items.RemoveAt(index);

            if (Items.Count > 0)
            {
                // Select nearby item
                SelectedItem = Items[Math.Min(Items.Count - 1, index)];
            }
            else
            {
                // If no items then start adding new ones
                StartAdd();
            }
        }

        private void RemoveExecute()
        {
            Remove(SelectedItem);

            // update commands, because if all items removed then the add command state changes
            InvalidateCommands();
        }

        private bool UpdateCanExecute()
        {
            // In add mode an editor error does not block Update; it then only needs both a
            // selection and an editor.
            if (IsUpdateMode && HasEditorError())
            {
                return false;
            }

            return SelectedItem != null && EditorItem != null;
        }

        private void UpdateEditorFromSelectedItem()
        {
            if (SelectedItem == null)
            {
                return;
            }

            // The editor gets its own clone so edits leave the selected item untouched until
            // UpdateExecute copies them back. IsUpdateMode is set before EditorItem so the command
            // re-query raised by that setter already sees update mode.
            var editorItemClone = CreateNewItem();
            editorItemClone.CopyFrom(SelectedItem);
            IsUpdateMode = true;

            EditorItem = editorItemClone;
        }

        /// <summary>
        /// Updates the currently selected item from the info in <see cref="EditorItem"/>.
        /// </summary>
        private void UpdateExecute()
        {
            // Copies onto the existing instance in place, so the item keeps its list position;
            // UpdateCanExecute guarantees both values are non-null.
            SelectedItem.CopyFrom(EditorItem);
        }
    }
}
