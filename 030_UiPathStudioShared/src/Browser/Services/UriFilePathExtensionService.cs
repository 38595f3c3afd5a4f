/*
 * Gets a file extension from a path given as a URI string, by parsing it with Uri and taking the
 * extension of AbsolutePath.
 */
using System;
using System.IO.Abstractions;
using UiPath.Studio.Shared.Browser.Interfaces;

namespace UiPath.Studio.Shared.Browser.Services
{
    public class UriFilePathExtensionService : IFileExtensionService
    {
        private readonly IFileSystem _fileSystem;

        public UriFilePathExtensionService(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        public string GetFileExtension(string path)
        {
            // A relative string such as "a/b.xaml" makes the Uri constructor throw. That failure,
            // like any other, ends in the empty string.
            try
            {
                return _fileSystem.Path.GetExtension(new Uri(path).AbsolutePath);
            }
            catch
            {
            }

            return string.Empty;
        }
    }
}
