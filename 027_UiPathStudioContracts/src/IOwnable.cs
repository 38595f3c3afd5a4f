namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Defines dependency to another object.
    /// </summary>
    /// <typeparam name="T">Type of the object.</typeparam>
    public interface IOwnable<T>
    {
        /// <summary>
        /// Parent of the object.
        /// </summary>
        IOwnable<T> Owner { get; }
    }
}
