namespace UiPath.Studio.Contracts.FileSystem
{
    /// <summary>
    /// Exposes additional methods to the <see cref="IBeginAccessArgs"/> object.
    /// </summary>
    public static class IBeginAccessArgsExtensions
    {
        public static EndAccessArgs ToEndAccessArgs(this IBeginAccessArgs args)
        {
            return new EndAccessArgs(args.Path);
        }
    }
}
