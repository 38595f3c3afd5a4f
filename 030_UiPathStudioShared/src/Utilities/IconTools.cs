/*
 * Asks the Windows shell, through SHGetFileInfo, for the icon it shows for files of an extension,
 * with no such file needing to exist, and turns the returned icon handle into a frozen WPF
 * DrawingImage. The handle is released with DestroyIcon after the bitmap is copied out of it,
 * whether or not that copy succeeds.
 */
using System;
using System.IO.Abstractions;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace UiPath.Studio.Shared.Utilities
{
    public static class IconTools
    {
        /// <summary>
        /// With this flag the shell judges by the name and the attributes passed in instead of
        /// reading a file, so a made-up name such as "file.txt" is enough.
        /// </summary>
        private const uint SHGFI_USEFILEATTRIBUTES = 0x000000010;
        private const uint FILE_ATTRIBUTE_NORMAL = 0x00000080;

        /// <summary>
        /// Sequential Unicode layout with fixed-size inline strings, so the marshalled size passed
        /// as cbFileInfo matches the buffer the shell writes into.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// The shell's small icon for files with this extension; null when the shell has none.
        /// </summary>
        public static DrawingImage GetDrawingImageForFileExtension(string extension, IFileSystem fileSystem, ShellIconSize size = ShellIconSize.SmallIcon)
        {
            var info = new SHFILEINFO();
            // ChangeExtension adds the dot when it is missing, so "txt" and ".txt" both give
            // "file.txt".
            var fileName = fileSystem.Path.ChangeExtension("file", extension);
            // The size value is combined with the use-attributes flag; a zero return or a zero
            // handle means the shell has no icon, and null is returned with nothing to free.
            if (SHGetFileInfo(fileName, FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info), (uint)size | SHGFI_USEFILEATTRIBUTES) == IntPtr.Zero || info.hIcon == IntPtr.Zero)
            {
                return null;
            }

            try
            {
                var bitmap = Imaging.CreateBitmapSourceFromHIcon(info.hIcon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                var image = new DrawingImage(new ImageDrawing(bitmap, new Rect(0, 0, bitmap.Width, bitmap.Height)));
                // Freezing makes the image read-only, so other threads can use it.
                image.Freeze();
                return image;
            }
            finally
            {
                // The handle from SHGetFileInfo belongs to the caller; once the bitmap holds its
                // own copy of the pixels, the handle is freed, even if the conversion threw.
                DestroyIcon(info.hIcon);
            }
        }
    }
}
