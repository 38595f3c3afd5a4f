namespace UiPath.Studio.Shared.Wrappers
{
    /// <summary>
    /// Adds a file name, a file name array and a filter index to the common dialog.
    /// </summary>
    public interface IFileDialog : ICommonDialog
    {
        string FileName { get; set; }
        string[] FileNames { get; }
        int FilterIndex { get; set; }
    }
}
