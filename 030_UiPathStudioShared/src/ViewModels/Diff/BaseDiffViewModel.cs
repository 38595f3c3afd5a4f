/*
 * Drives a dialog where the user picks a source file to replace an output file. The derived class
 * sets the output through InitSaveCommand and lists candidate files through EnumerateFiles.
 * Selecting a file changes the source, Save copies it over the output when they differ, and Cancel
 * asks before discarding a different choice. Both commands end by raising Close, with true after
 * Save and false after Cancel.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;

using UiPath.Studio.Contracts.BaseClasses;
using UiPath.Studio.Shared.MVVM.Commands;
using UiPath.Studio.Shared.MVVM.Commands.Interfaces;
using UiPath.Shared.Extensions;

namespace UiPath.Studio.Shared.ViewModels.Diff
{
    public abstract class BaseDiffViewModel : NotifyPropertyChangedImpl
    {
        protected string _outputFileName;
        protected string _sourceFileName;

        private readonly ICommandFactory _commandFactory;
        private readonly IFileSystem _fileSystem;
        private readonly IDiffMessagingService _messagingService;

        protected abstract IEnumerable<FileInfoBase> EnumerateFiles();

        public event EventHandler<bool> Close;

        public BaseDiffViewModel(
            ICommandFactory commandFactory,
            IDiffMessagingService messagingService,
            IFileSystem fileSystem)
        {
            _commandFactory = commandFactory;
            _messagingService = messagingService;
            _fileSystem = fileSystem;

            SelectSourceFileCommand = _commandFactory.CreateCommand<FileInfoBase>(
                ExecuteSelectSourceFile,
                CanExecuteSelectSourceFile);
            SaveCommand = _commandFactory.CreateCommand(ExecuteSave, CanExecuteSave);
            CancelCommand = _commandFactory.CreateCommand(
                ExecuteCancel,
                () => true);
        }

        public Command<FileInfoBase> SelectSourceFileCommand { get; }

        public Command SaveCommand { get; }

        public Command CancelCommand { get; }

        /// <summary>
        /// Save needs both names, and only InitSaveCommand and a non-null selection provide them.
        /// </summary>
        protected virtual bool CanExecuteSave()
        {
            return _outputFileName != null && _sourceFileName != null;
        }

        /// <summary>
        /// A file can be selected only if it differs from the current source and matches, by
        /// IsPathEqual, one of the files EnumerateFiles returns on this query.
        /// </summary>
        private bool CanExecuteSelectSourceFile(FileInfoBase fileInfo)
        {
            if (fileInfo != null)
            {
                if (PathExtensions.IsPathEqual(fileInfo.FullName, _sourceFileName))
                    return false;

                var allXamlFile = EnumerateFiles();
                foreach (var files in allXamlFile)
                {
                    if (PathExtensions.IsPathEqual(fileInfo.FullName, files?.FullName))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private void ExecuteCancel()
        {
            var result = true;
            // Confirmation is asked only when a different source is chosen. Without a messaging
            // service, cancelling goes ahead as if confirmed.
            var confirm = CanExecuteSave() && HasChanges();
            if (confirm)
                result = _messagingService?.ConfirmLoseChanges() ?? true;
            if (result)
                Close?.Invoke(this, false);
        }

        private void ExecuteSave()
        {
            if (HasChanges())
            {
                // Overwrites the output with the chosen source. When nothing changed, no copy is
                // made, yet Close still passes true.
                _fileSystem.File.Copy(_sourceFileName, _outputFileName, true);
            }
            Close?.Invoke(this, true);
        }

        private void ExecuteSelectSourceFile(FileInfoBase fileInfo)
        {
            if (fileInfo != null)
                _sourceFileName = fileInfo.FullName;
            else
                _sourceFileName = null;
            InvalidateSave();
        }

        protected void InitSaveCommand(string outputFileName)
        {
            _outputFileName = outputFileName;
            // Starting with the source equal to the output means there are no changes until
            // another file is selected.
            _sourceFileName = _outputFileName;
            InvalidateSave();
        }

        private void InvalidateSave()
        {
            SaveCommand.RaiseCanExecuteChanged();
            // The select command is refreshed too, because its check compares against the current
            // source.
            SelectSourceFileCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// This is a plain string comparison, so paths that differ only in case or separators count
        /// as a change.
        /// </summary>
        private bool HasChanges() => _sourceFileName != _outputFileName;
    }
}
