namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Edit user flag.
    /// </summary>
    public interface IEditTemplateUserFlag
    {
        /// <summary>
        /// Set user flag.
        /// </summary>
        void SetIsUserDefined(bool isUserDefined);
    }
}
