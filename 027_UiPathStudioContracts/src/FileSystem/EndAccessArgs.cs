namespace UiPath.Studio.Contracts.FileSystem
{
    public sealed class EndAccessArgs : IEndAccessArgs
    {
        public EndAccessArgs(System.IO.Abstractions.FileSystemInfoBase path)
        {
            Path = path;
        }

        /// <summary>
        /// Returns the access mode which was used to perform the modification.
        /// </summary>
        public AccessMode? AccessMode { get; set; }

        public string Description { get; set; }

        public bool RefreshStatus { get; set; } = true;

        public System.IO.Abstractions.FileSystemInfoBase Path { get; }
    }
}
