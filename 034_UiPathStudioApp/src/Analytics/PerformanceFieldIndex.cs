namespace UiPath.Studio.App.Analytics
{
    /// <summary>
    /// The columns of a formatted performance entry, in the order they are written.
    /// </summary>
    public enum PerformanceFieldIndex
    {
        Date,
        Thread,
        Time,
        Duration,
        Name,
        Details
    }
}
