namespace UiPath.Studio.Contracts
{
    public enum ProjectOperation
    {
        /// <summary>
        /// The project operation is undefined
        /// </summary>
        Undefined,
        Load,
        Reload,
        UpdateAssemblies
    }
}
