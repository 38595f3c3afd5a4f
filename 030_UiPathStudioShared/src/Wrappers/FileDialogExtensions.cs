/*
 * Adds Wrap, which turns a Win32 FileDialog into an IFileDialog through FileDialogWrapper.Create.
 */
using Microsoft.Win32;

namespace UiPath.Studio.Shared.Wrappers
{
    public static class FileDialogExtensions
    {
        public static IFileDialog Wrap(this FileDialog dialog)
        {
            return FileDialogWrapper.Create(dialog);
        }
    }
}
