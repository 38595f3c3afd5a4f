/*
 * Checks the inputs of the publish form, returning null when a value passes and a localized error
 * message when it fails. Feed URLs must be absolute http, https or file URIs, and file feeds must
 * point at an existing directory. Timestamper URLs, when given, must be http or https. Certificate
 * paths, when given, must exist and must load, with or without a password, as a certificate that
 * Utils.ThrowIfCertificateIsInvalid accepts.
 */
using System;
using System.IO.Abstractions;
using System.Linq;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using NuGet.Packaging.Signing;
using UiPath.Project;
using UiPath.NuGet;
using UiPath.Studio.Shared.LocalizationResources;

namespace UiPath.Studio.Shared.ViewModels.Publish
{
    public class PublishSettingsValidator
    {
        private readonly IFileSystem _fileSystem;
        private readonly string[] _supportedSchems = {
            Uri.UriSchemeHttp,
            Uri.UriSchemeHttps,
            Uri.UriSchemeFile
        };
        
        private const int ERROR_INVALID_PASSWORD_HRESULT = -2147024810;
        
        public PublishSettingsValidator(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        public string GetVersionValidationError(string version)
        {
            if (!ProjectVersion.TryParse(version, out _))
            {
                return strings.PublishWindow_InvalidVersion;
            }

            return null;
        }

        public string GetFeedUrlValidationError(string url)
        {
            // Every later check uses the text returned by ExpandEnvironmentVariables. A bare path
            // such as "C:\Feed" parses as an absolute file URI.
            var expandedUrl = url.ExpandEnvironmentVariables();

            if (!Uri.TryCreate(expandedUrl, UriKind.Absolute, out var uri))
            {
                return strings.PublishWindow_InvalidFeedUrl;
            }

            if (!_supportedSchems.Contains(uri.Scheme))
            {
                return strings.PublishWindow_InvalidFeedUrlNotSupportedScheme;
            }

            if (uri.Scheme == Uri.UriSchemeFile)
            {
                // LocalPath turns the file URI back into a plain directory path for the existence
                // check.
                if (!_fileSystem.Directory.Exists(uri.LocalPath))
                {
                    return strings.PublishWindow_InvalidFeedUrlDirectoryDoestNotExist;
                }
            }
            else
            {
                // Http and https URLs must also pass the stricter well-formed check on the
                // expanded text.
                if (!Uri.IsWellFormedUriString(expandedUrl, UriKind.RelativeOrAbsolute))
                {
                    return strings.PublishWindow_InvalidFeedUrl;
                }
            }

            return null;
        }

        public string GetTimestamperUrlValidationError(string url)
        {
            // An empty timestamper URL is accepted as valid.
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }

            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
            {
                return strings.PublishSettingsValidator_GetCertificateValidationError_InvalidTimestamperUrl;
            }

            if (!string.Equals(uri.Scheme, Uri.UriSchemeHttp, StringComparison.Ordinal) &&
                !string.Equals(uri.Scheme, Uri.UriSchemeHttps, StringComparison.Ordinal))
            {
                return strings.PublishSettingsValidator_GetCertificateValidationError_InvalidTimestamperUrlNotSupportedScheme;
            }

            return null;
        }

        public string GetCertificatePathValidationError(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            var expandedPath = path.ExpandEnvironmentVariables();
            if (!Uri.TryCreate(expandedPath, UriKind.Absolute, out var uri))
            {
                return strings.PublishSettingsValidator_GetCertificateValidationError_InvalidFileUrl;
            }
            
            // Absolute URIs with any other scheme pass here without an existence check.
            if (uri.Scheme == Uri.UriSchemeFile && !_fileSystem.File.Exists(expandedPath))
            {
                return strings.PublishSettingsValidator_GetCertificateValidationError_File_does_not_exist;
            }
            
            return null;
        }

        public string GetCertificateValidationError(string path, SecureString password)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            var pathvalidationError = GetCertificatePathValidationError(path);
            if (!string.IsNullOrEmpty(pathvalidationError))
            {
                return pathvalidationError;
            }
            
            // The certificate is loaded only after the path checks pass, and from the expanded
            // path.
            return ValidateCertificate(path.ExpandEnvironmentVariables(), password);
        }

        private string ValidateCertificate(string path, SecureString password)
        {
            X509Certificate2 certificate = null;
            try
            {
                // A null password loads the file without one.
                certificate = password == null
                    ? new X509Certificate2(path)
                    : new X509Certificate2(path, password);

                Utils.ThrowIfCertificateIsInvalid(certificate);
            }
            catch (System.Security.Cryptography.CryptographicException cex)
            {
                // This HResult is reported as a wrong password. Any other cryptographic failure
                // returns the exception's own message, and other exception types are not caught
                // here.
                if (cex.HResult == ERROR_INVALID_PASSWORD_HRESULT)
                {
                    return strings.PublishSettingsValidator_GetCertificateValidationError_PasswordIsInvalid;
                }
                return cex.Message;
            }
            catch (SignatureException sex)
            {
                return sex.Message;
            }
            finally
            {
                // The loaded certificate is disposed whether validation passed or failed.
                if (certificate != null)
                {
                    certificate.Dispose();
                }
            }

            return null;
        }
    }
}
