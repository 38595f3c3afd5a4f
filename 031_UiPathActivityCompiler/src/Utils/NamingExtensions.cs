using System.Collections.Concurrent;
using UiPath.ActivityCompiler.CompilerV2;

namespace UiPath.ActivityCompiler.Utils;

/// <summary>
/// These should only contain extension methods that are used within the compilation context.
/// </summary>
internal static class NamingExtensions
{
    /// <summary>
    /// Gets the unique expression namespace of the request's class, creating it on first use.
    /// </summary>
    /// <param name="request">The request parameter.</param>
    /// <returns>Returns the namespace name, the same one for each request of the same class.</returns>
    public static string GetOrAddExpressionNamespace(
        this GenerateActivityRequest request)
    {
        var idx = request.ClassNamespace + "|" + request.ClassName;
        return _namespaceNames.GetOrAdd(idx, _ => GetUniqueIdentifier("Namespace"));
    }

    public static string GetUniqueIdentifier(this string prefix)
    {
        return $"{prefix}_{GetUniqueIdentifier()}";
    }

    private static string GetUniqueIdentifier(int length = 10)
    {
        ArgumentOutOfRangeException.ThrowIfNegativeOrZero(length);

        Span<char> chars = new char[length];
        Span<byte> rnd = System.Security.Cryptography.RandomNumberGenerator.GetBytes(length);

        for (var i = 0; i < length; i++)
        {
            chars[i] = AllowedIdentifierCharacters[rnd[i] % AllowedIdentifierCharactersLength];
        }

        return new string(chars);
    }

    private const string AllowedIdentifierCharacters = "abcdefghijklmnopqrstuvwxyz0123456789";
    private static readonly int AllowedIdentifierCharactersLength = AllowedIdentifierCharacters.Length;
    private static readonly ConcurrentDictionary<string, string> _namespaceNames = new();
}
