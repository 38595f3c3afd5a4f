using System.Windows;

namespace UiPath.Studio.Shared.Wrappers
{
    /// <summary>
    /// Dialog wrapper that shows over an owner window and returns a nullable bool.
    /// </summary>
    public interface ICommonDialog
    {
        bool? ShowDialog(Window owner);
    }
}
