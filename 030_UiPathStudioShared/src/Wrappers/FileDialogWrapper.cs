/*
 * Exposes a Win32 FileDialog through IFileDialog; every member reads or writes the wrapped dialog
 * directly.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Microsoft.Win32;

namespace UiPath.Studio.Shared.Wrappers
{
    [ExcludeFromCodeCoverage]
    public class FileDialogWrapper : IFileDialog
    {
        private readonly FileDialog _dialog;

        public FileDialogWrapper(FileDialog dialog)
        {
            _dialog = dialog;
        }

        public string FileName {
            get => _dialog.FileName;
            set => _dialog.FileName = value;
        }

        /// <summary>
        /// Read-only; it reflects whatever the dialog holds after it is shown.
        /// </summary>
        public string[] FileNames => _dialog.FileNames;

        public int FilterIndex {
            get => _dialog.FilterIndex;
            set => _dialog.FilterIndex = value;
        }

        public static IFileDialog Create(FileDialog dialog)
        {
            return new FileDialogWrapper(dialog);
        }

        /// <summary>
        /// Shows the dialog modally over the owner window and returns its result: true when
        /// confirmed, false when cancelled.
        /// </summary>
        public bool? ShowDialog(Window owner)
        {
            return _dialog.ShowDialog(owner);
        }
    }
}
