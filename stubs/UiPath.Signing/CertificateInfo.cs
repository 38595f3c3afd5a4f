// Stands in for the signing library's certificate description (UiPath.Signing.Contracts): the
// certificate a package or its assemblies are signed with, as the publish settings carry it.
using System.Security;

namespace UiPath.Signing.Contracts;

public sealed class CertificateInfo : IDisposable
{
    public string CertificatePath { get; set; }

    public SecureString CertificatePassword { get; set; }

    public string CertificateSubjectName { get; set; }

    public string CertificateFingerprint { get; set; }

    public string Timestamper { get; set; }

    public bool HasCertificate => !string.IsNullOrEmpty(CertificatePath)
        || !string.IsNullOrEmpty(CertificateSubjectName)
        || !string.IsNullOrEmpty(CertificateFingerprint);

    public void Dispose() => CertificatePassword?.Dispose();
}
