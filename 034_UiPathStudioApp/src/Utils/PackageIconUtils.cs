/*
 * Validates, displays and stores a project's package icon, which may be a web URL or a local image
 * file. TrySaveIcon changes the icon: web URLs are stored as given, while local files are copied
 * into the project's .package folder and stored as a relative URI. GetAbsoluteIconUrl turns that
 * relative URI back into an absolute one against the project directory. An old icon file inside
 * the project directory is deleted when the icon is replaced or cleared.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.App.Validation;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.Utils
{
    public static class PackageIconUtils
    {
        /// <summary>
        /// Raster extensions used by the two-argument CheckUrl and as file-dialog filters; SVG is
        /// kept apart, so callers must pass it explicitly to the three-argument overload.
        /// </summary>
        public static readonly string[] IconFileExtensions = new[] {".jpeg", ".jpg", ".png"};
        public static readonly string[] IconSvgExtension = new[] {".svg"};

        public static PersistenceOptions IconPersistenceOptions => new PersistenceOptions()
        {
            FileDescription = LocalizationResources.strings.PictureFilterText,
            Filters = IconFileExtensions
        };

        public static ValidationResult CheckUrl(string value, IFileSystem fileSystem)
             => CheckUrl(value, fileSystem, IconFileExtensions);

        /// <summary>
        /// Checks run in order and the first failure wins: empty counts as valid, then unparsable,
        /// relative, missing local file and unsupported extension are errors. Absolute URIs that
        /// aren't files, such as web addresses, pass without any extension check.
        /// </summary>
        public static ValidationResult CheckUrl(string value, IFileSystem fileSystem, string[] FileExtensions)
        {
            if (string.IsNullOrEmpty(value))
            {
                return new ValidationResult(ValidationStatus.Valid, ValidationSeverity.Error);
            }

            if (!CheckUriValid(value, out Uri uri))
            {
                return new ValidationResult(ValidationStatus.Invalid, LocalizationResources.ExceptionMessages.InvalidIconURL, ValidationSeverity.Error);
            }

            if (!uri.IsAbsoluteUri)
            {
                return new ValidationResult(ValidationStatus.Invalid, LocalizationResources.ExceptionMessages.RelativeUriException, ValidationSeverity.Error);
            }

            if (uri.IsFile && !fileSystem.File.Exists(uri.LocalPath))
            {
                return new ValidationResult(ValidationStatus.Invalid, string.Format(LocalizationResources.ExceptionMessages.FileDoesNotExist, uri.LocalPath), ValidationSeverity.Error);
            }
            // The extension comes from the raw value and is compared case-insensitively, so
            // C:\icons\logo.PNG passes.
            if (uri.IsFile && !FileExtensions.Contains(fileSystem.Path.GetExtension(value), StringComparer.OrdinalIgnoreCase))
            {
                return new ValidationResult(ValidationStatus.Invalid, LocalizationResources.ExceptionMessages.ExtensionNotSupported, ValidationSeverity.Error);
            }

            return new ValidationResult(ValidationStatus.Valid, ValidationSeverity.Error);
        }

        /// <summary>
        /// Shows just the file name for an existing local file and the URI text for other absolute
        /// URIs; empty, unparsable or relative input is returned unchanged.
        /// </summary>
        public static string GetDisplayedUri(string value, IFileSystem fileSystem)
        {
            if (string.IsNullOrEmpty(value) || !CheckUriValid(value, out var uri) || !uri.IsAbsoluteUri)
            {
                return value;
            }

            if (uri.IsFile && fileSystem.File.Exists(uri.LocalPath))
            {
                return GetFileName(uri);
            }

            return uri.ToString();
        }

        public static bool CheckUriValid(string path, out Uri uri)
            => Uri.TryCreate(path, UriKind.RelativeOrAbsolute, out uri);

        /// <summary>
        /// A relative stored URL, as TrySaveIcon writes it, is made absolute against the project
        /// directory's URI; absolute URLs, or a project without a directory, come back as stored.
        /// </summary>
        public static Uri GetAbsoluteIconUrl(IProject project)
        {
            var uri = project.PublishData?.IconUrl;
            if(uri == null)
            {
                return null;
            }
            if (uri.IsAbsoluteUri || project.Directory == null)
            {
                return uri;
            }
            var projectUri = new Uri(project.Directory);
            return new Uri(uri.ToString().MakeAbsolute(projectUri.AbsoluteUri));
        }

        public static string GetAbsoluteIconPath(IProject project)
            => GetAbsoluteIconUrl(project)?.ToString();

        /// <summary>
        /// Returns true only when the stored icon changed. An empty path clears the icon and
        /// deletes the old in-project file, returning true only if an icon existed; a non-absolute
        /// path or the same URI as before returns false with nothing changed.
        /// </summary>
        public static bool TrySaveIcon(string iconPath, IProject project, IFileSystem fileSystem)
        {
            var oldIconUri = GetAbsoluteIconUrl(project);
            var projectUri = new Uri(project.Directory);

            if(StringMethods.IsNullOrEmpty(iconPath))
            {
                TryDeleteOldFile(fileSystem, projectUri, oldIconUri);
                project.PublishData.IconUrl = null;
                return oldIconUri != null;
            }

            if (!Uri.TryCreate(iconPath, UriKind.Absolute, out Uri iconUri))
            {
                return false;
            }

            if(oldIconUri == iconUri)
            {
                return false;
            }

            // Web URLs are stored directly; only file URIs need copying.
            if (!iconUri.IsFile)
            {
                TryDeleteOldFile(fileSystem, projectUri, oldIconUri);
                project.PublishData.IconUrl = iconUri;
                return true;
            }

            return TryCopyNewFile(project, fileSystem, oldIconUri, projectUri, iconUri);
        }

        /// <summary>
        /// Replaces each run of slashes, backslashes or pipes with one underscore, so a//b|c
        /// becomes a_b_c; null or empty gives null.
        /// </summary>
        public static string GetIconKey(string fileName)
            => string.IsNullOrEmpty(fileName) ? null : System.Text.RegularExpressions.Regex.Replace(fileName, @"[/|\\]+", "_");

        /// <summary>
        /// Copies the icon into the project's .package folder under its own file name, overwriting
        /// a same-named file, and stores the path relative to the project directory. Any exception
        /// is traced and reported as false.
        /// </summary>
        private static bool TryCopyNewFile(IProject project, IFileSystem fileSystem, Uri oldIconUri, Uri baseUri, Uri iconUrl)
        {
            try
            {
                var filename = GetFileName(iconUrl);
                var packageDir = fileSystem.Path.Combine(project.Directory, ".package");
                var path = fileSystem.Path.Combine(packageDir, filename);
                var newIconUri = new Uri(path);

                // Passing the source URI skips deletion when the old icon is that very file.
                TryDeleteOldFile(fileSystem, baseUri, oldIconUri, iconUrl);
                fileSystem.Directory.CreateDirectory(packageDir);

                fileSystem.File.Copy(iconUrl.LocalPath, path, true);

                var relativeUri = newIconUri.LocalPath.MakeRelative(baseUri.LocalPath, false);
                project.PublishData.IconUrl = new Uri(relativeUri, UriKind.Relative);

                return true;
            }
            catch (Exception ex)
            {
                ex.Trace();
                return false;
            }
        }

        /// <summary>
        /// Deletes only file icons that lie under the project directory, so an icon picked from
        /// elsewhere on disk is left alone; delete failures are traced, not thrown.
        /// </summary>
        private static void TryDeleteOldFile(IFileSystem fileSystem, Uri baseUri, Uri oldIconUri, Uri newIconUri = null)
        {
            if (oldIconUri == null || !oldIconUri.IsFile || !baseUri.IsBaseOf(oldIconUri))
            {
                return;
            }

            if (newIconUri != null && oldIconUri == newIconUri)
            {
                // if the old and the new path are the same then we don't need to delete the icon file
                // because it will be overwritten anyway
                return;
            }

            try
            {
                fileSystem.File.Delete(oldIconUri.LocalPath);
            }
            catch(Exception ex)
            {
                ex.Trace();
            }
        }

        /// <summary>
        /// Takes the last path segment and unescapes it, so a URI ending in my%20icon.png gives my
        /// icon.png.
        /// </summary>
        public static string GetFileName(Uri uri)
            => Uri.UnescapeDataString(uri.Segments.LastOrDefault());
    }
}
