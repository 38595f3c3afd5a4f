/*
 * Holds main and debug window layout strings, an optional layout version, and the main window
 * state.
 */
using System.Windows;

namespace UiPath.Studio.Contracts
{
    public class LayoutSettings
    {
        public string MainWindowLayout { get; set; }
        public string DebugWindowLayout { get; set; }
        public int? LayoutVersion { get; set; }
        public WindowState MainWindowState { get; set; }
    }
}
