namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Provides an icon that is represented as an xaml.
    /// </summary>
    public interface IHasXamlIcon
    {
        string IconXaml { get; }
    }
}
