/*
 * Enumerates credential kinds, with implicit values starting at zero; NoCredential is the last
 * one.
 */
namespace UiPath.Models;

public enum CredentialType
{
    UserAndPassword,
    SmartCard,
    NCipher,
    SafeNet,
    NoCredential
}
