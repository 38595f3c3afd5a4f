namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Provides method to check if this file / folder is same as another file / folder.
    /// </summary>
    public interface IPathEquals
    {
        /// <summary>
        /// Value if object is same as another object.
        /// </summary>
        /// <param name="obj">Object to check against.</param>
        /// <returns>True if objects are matching.</returns>
        bool PathEquals(object obj);
    }
}
