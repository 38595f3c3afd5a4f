/*
 * Validates publish dialog inputs: version, local folder, feed URL, timestamper URL and signing
 * certificate. Each Get…Error method returns null when the value is valid, and otherwise a
 * localized message or an exception message, stopping at the first failed check. Environment
 * variables are expanded first in paths and URLs other than the timestamper URL. File checks go
 * through the injected IFileSystem, while certificates are loaded directly from the path.
 */
using System;
using System.IO.Abstractions;
using System.Linq;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using UiPath.Shared.Extensions;
using UiPath.Studio.Shared;
using UiPath.Project;
using UiPath.Shared;


namespace UiPath.Studio.App.Publish.Services
{
    public sealed class PublishSettingsValidator
    {
        private readonly IFileSystem _fileSystem;
        /// <summary>
        /// Compared with a CryptographicException's HResult to tell a wrong or missing password
        /// apart from other load failures.
        /// </summary>
        private const int ERROR_INVALID_PASSWORD_HRESULT = -2147024810;

        /// <summary>
        /// Schemes accepted for feed URLs; Uri lowercases the scheme, so these constants match it
        /// with plain equality.
        /// </summary>
        private readonly string[] _supportedSchems =
        {
            Uri.UriSchemeHttp, Uri.UriSchemeHttps, Uri.UriSchemeFile
        };

        public PublishSettingsValidator(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        public string GetVersionValidationError(string version)
        {
            if (!ProjectVersion.TryParse(version, out _))
            {
                return LocalizationResources.strings.PublishWindow_InvalidVersion;
            }

            return null;
        }

        public string GetLocalFolderValidationError(string url)
        {
            var expandedUrl = url.ExpandEnvironmentVariables();
            if (!Uri.TryCreate(expandedUrl, UriKind.Absolute, out var uri))
            {
                return LocalizationResources.strings.Validator_InvalidPathFormat;
            }

            if (uri.Scheme != Uri.UriSchemeFile)
            {
                return LocalizationResources.strings.Validator_InvalidLocalPath;
            }

            if (_fileSystem.File.Exists(uri.LocalPath))
            {
                return LocalizationResources.strings.Validator_Not_Folder;
            }

            return null;
        }

        /// <summary>
        /// Only file URIs touch the disk: the folder must exist and be writable within the timeout,
        /// and then be listable. Http and https URLs are only checked for being well formed and are
        /// never contacted.
        /// </summary>
        public string GetFeedUrlValidationError(string url, int timeoutInMilliseconds = 1500)
        {
            var expandedUrl = url.ExpandEnvironmentVariables();
            if (!Uri.TryCreate(expandedUrl, UriKind.Absolute, out var uri))
            {
                return LocalizationResources.strings.PublishWindow_InvalidFeedUrl;
            }

            if (!_supportedSchems.Contains(uri.Scheme))
            {
                return LocalizationResources.strings.PublishWindow_InvalidFeedUrlNotSupportedScheme;
            }

            if (uri.Scheme == Uri.UriSchemeFile)
            {
                if (!_fileSystem.Directory.ExistsWithTimeout(uri.LocalPath, timeoutInMilliseconds))
                {
                    return LocalizationResources.strings.PublishWindow_InvalidFeedUrlDirectoryDoestNotExist;
                }

                // Only an explicit false result fails this check.
                if (_fileSystem.IsDirectoryWritableWithTimeout(uri.LocalPath, timeoutInMilliseconds) == false)
                {
                    return LocalizationResources.strings.PublishWindow_DirectoryNotWritable;
                }

                if (!IsDirectoryFeedValid(uri.LocalPath))
                {
                    return string.Format(LocalizationResources.strings.PublishWindow_InvalidDirectoryFeed, expandedUrl);
                }
            }
            else if (!Uri.IsWellFormedUriString(expandedUrl, UriKind.RelativeOrAbsolute))
            {
                return LocalizationResources.strings.PublishWindow_InvalidFeedUrl;
            }

            return null;
        }

        /// <summary>
        /// Probes read access by listing files in the folder and in each direct subfolder; deeper
        /// levels are not listed, and any exception makes the feed invalid.
        /// </summary>
        private bool IsDirectoryFeedValid(string url)
        {
            try
            {
                _fileSystem.Directory.GetFiles(url);
                var subDirectories = _fileSystem.Directory.GetDirectories(url);
                foreach (var subDirectory in subDirectories)
                {
                    _fileSystem.Directory.GetFiles(subDirectory);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Null or empty counts as valid. Otherwise the URL is parsed as given, without expanding
        /// environment variables, and must be http or https, compared ordinally.
        /// </summary>
        public string GetTimestamperUrlValidationError(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }

            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
            {
                return LocalizationResources.strings.PublishSettingsValidator_GetCertificateValidationError_InvalidTimestamperUrl;
            }

            if (!string.Equals(uri.Scheme, Uri.UriSchemeHttp, StringComparison.Ordinal) &&
                !string.Equals(uri.Scheme, Uri.UriSchemeHttps, StringComparison.Ordinal))
            {
                return LocalizationResources.strings.PublishSettingsValidator_GetCertificateValidationError_InvalidTimestamperUrlNotSupportedScheme;
            }

            return null;
        }

        public string GetCertificatePathValidationError(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            var expandPath = path.ExpandEnvironmentVariables();

            if (!Uri.TryCreate(expandPath, UriKind.Absolute, out var uri))
            {
                return LocalizationResources.strings.PublishSettingsValidator_GetCertificateValidationError_InvalidFileUrl;
            }

            // Non-file absolute URIs pass without an existence check; the existence test uses the
            // expanded string rather than uri.LocalPath.
            if (uri.Scheme == Uri.UriSchemeFile && !_fileSystem.File.Exists(expandPath))
            {
                return LocalizationResources.strings.PublishSettingsValidator_GetCertificateValidationError_File_does_not_exist;
            }

            return null;
        }

        public string GetCertificateValidationError(string path, SecureString password)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            // The path check runs first, so a missing or malformed path never reaches certificate
            // loading.
            var pathValidationError = GetCertificatePathValidationError(path);
            if (!string.IsNullOrEmpty(pathValidationError))
            {
                return pathValidationError;
            }

            return ValidateCertificate(path.ExpandEnvironmentVariables(), password, out _);
        }

        /// <summary>
        /// A null or empty password loads the certificate without one. If loading fails with the
        /// invalid-password HResult, hasPasswordError is set and the message depends on whether a
        /// password was given: none yields the password-required text, a wrong one the
        /// invalid-password text. Other CryptographicException and SignatureException messages are
        /// returned as they are, and the certificate is disposed in every case.
        /// </summary>
        public string ValidateCertificate(string path, SecureString password, out bool hasPasswordError)
        {
            hasPasswordError = false;
            X509Certificate2 certificate = null;
            var isPasswordProtected = password != null && password.Length > 0;

            try
            {
                certificate = isPasswordProtected ? new X509Certificate2(path, password) : new X509Certificate2(path);
                UiPath.NuGet.Utils.ThrowIfCertificateIsInvalid(certificate);
                return null;
            }
            catch (System.Security.Cryptography.CryptographicException cryptographicException) when (cryptographicException.HResult == ERROR_INVALID_PASSWORD_HRESULT)
            {
                hasPasswordError = true;
                return isPasswordProtected ? LocalizationResources.strings.PublishSettingsValidator_GetCertificateValidationError_PasswordIsInvalid : LocalizationResources.strings.PublishSettingsValidator_CertificatePasswordRequired;
            }
            catch (System.Security.Cryptography.CryptographicException cryptographicException)
            {
                return cryptographicException.Message;
            }
            catch (global::NuGet.Packaging.Signing.SignatureException sigEx)
            {
                return sigEx.Message;
            }
            finally
            {
                certificate?.Dispose();
            }
        }
    }
}
