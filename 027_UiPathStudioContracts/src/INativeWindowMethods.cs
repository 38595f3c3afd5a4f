/*
 * Wraps SetWindowLongPtr, taking a window handle, a GWLParameter index and a new value, and
 * returning an IntPtr.
 */
using System;
using System.Runtime.InteropServices;

namespace UiPath.Studio.Contracts
{
    public interface INativeWindowMethods
    {
        IntPtr SetWindowLongPtr(HandleRef hWnd, GWLParameter nIndex, IntPtr dwNewLong);
    }
}
