namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// When a generated project file is updated (see <see cref="ProjectFileUpdateBehaviors"/>).
    /// </summary>
    public interface IProjectFileUpdateBehavior
    {
    }
}
