namespace UiPath.Project.SourceControl
{
    /// <summary>
    /// The way that files can get modified
    /// </summary>
    public enum OperationType
    {
        /// <summary>
        /// Add, Remove and Move are the values raised by the file-system provider.
        /// </summary>
        Add,
        Remove,
        Move,
        Edit,
        Commit,
        Undo,
        Get,
        Refresh
    }
}
