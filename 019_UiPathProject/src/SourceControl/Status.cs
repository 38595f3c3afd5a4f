namespace UiPath.Project.SourceControl
{
    /// <summary>
    /// The different statuses for an item from the source control
    /// </summary>
    public enum Status
    {
        /// <summary>
        /// Not_Included marks an item outside version control, unlike Unmodified.
        /// </summary>
        Not_Included,
        Unmodified,
        Added,
        Edited,
        Deleted,
        Renamed,
    }
}
