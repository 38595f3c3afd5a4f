namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Interface for exposing the Studio edition
    /// </summary>
    public interface IStudioEditionInfo
    {
        /// <summary>
        /// Studio edition
        /// </summary>
        StudioEdition Edition { get; }
    }
}
