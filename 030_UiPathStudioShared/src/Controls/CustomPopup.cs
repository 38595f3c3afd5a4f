/*
 * Makes the native window holding a popup active whenever a text box inside it is about to get
 * keyboard focus. One class-level handler, registered in the static constructor, looks up the text
 * box's HwndSource and passes its handle to the Win32 SetActiveWindow.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;

namespace UiPath.Studio.Shared.Controls
{
    [ExcludeFromCodeCoverage]
    public class CustomPopup : Popup
    {
        [DllImport("user32.dll")]
        private static extern IntPtr SetActiveWindow(IntPtr hWnd);

        static CustomPopup()
        {
            // Passing true for handledEventsToo makes the handler run even after another element
            // has marked the focus event handled.
            EventManager.RegisterClassHandler(typeof(CustomPopup), PreviewGotKeyboardFocusEvent,
                new KeyboardFocusChangedEventHandler(OnPreviewGotKeyboardFocus), true);
        }

        private static void OnPreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (e.NewFocus is TextBoxBase textBox)
            {
                if (PresentationSource.FromVisual(textBox) is HwndSource hs)
                {
                    SetActiveWindow(hs.Handle);
                }
            }
        }
    }
}
