namespace UiPath.Studio.Contracts.Interfaces
{
    /// <summary>
    /// Represents a single package downgrade detected during dependency resolution.
    /// </summary>
    public sealed record PackageDowngrade
    {
        /// <summary>
        /// The name of the package that required this dependency
        /// </summary>
        public string RequiredBy { get; set; }

        /// <summary>
        /// The original version range that was requested
        /// </summary>
        public string RequiredVersionRange { get; set; }

        /// <summary>
        /// The version that was actually resolved and is being used instead
        /// </summary>
        public string ResolvedVersion { get; set; }
    }
}
