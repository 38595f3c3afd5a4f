/*
 * Win32 GWL_ window-data indices; every value is explicit, so reordering members changes nothing.
 */
namespace UiPath.Studio.Contracts
{
    public enum GWLParameter
    {
        GWL_EXSTYLE = -20,
        GWL_HINSTANCE = -6,
        GWL_HWNDPARENT = -8,
        GWL_ID = -12,
        GWL_STYLE = -16,
        GWL_USERDATA = -21,
        GWL_WNDPROC = -4,
    }
}
