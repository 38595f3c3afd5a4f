namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Enum that represents the possible Studio Editions
    /// </summary>
    public enum StudioEdition
    {
        Enterprise,
        Connected,
        Professional,
        Community
    }
}
