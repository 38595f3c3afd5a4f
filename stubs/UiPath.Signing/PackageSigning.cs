// Stands in for the signing library's NuGet package signing (UiPath.NuGet.Signing). No signing
// service can be had here: signing with a certificate fails with a SigningException, which the
// packager reports as a package that could not be signed.
using UiPath.Signing.Contracts;

namespace UiPath.NuGet.Signing;

public class SigningException : Exception
{
    public SigningException()
    {
    }

    public SigningException(string message) : base(message)
    {
    }

    public SigningException(string message, Exception inner) : base(message, inner)
    {
    }
}

public static class SignPackageService
{
    public static Task SignPackageAsync(CertificateInfo certificateInfo, string packagePath) =>
        SignPackageAsync(certificateInfo, new[] { packagePath });

    public static Task SignPackageAsync(CertificateInfo certificateInfo, IReadOnlyList<string> packagePaths)
    {
        foreach (var path in packagePaths)
        {
            if (!File.Exists(path))
            {
                throw new SigningException($"The package {path} does not exist.");
            }
        }

        throw new SigningException($"Package signing with {certificateInfo.CertificatePath} is not available.");
    }
}
