/*
 * Small helpers for hex-encoding hash bytes and for detecting primary interop assemblies.
 */
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace UiPath.ActivityCompiler.Utils;

internal static class UiPathStudioSharedDuplicates
{
    internal static string ToHashString(byte[] hash)
    {
        var sb = new StringBuilder(hash.Length * 2);
        for (var i = 0; i < hash.Length; i++)
        {
            // Each byte gives two lowercase hex digits, so {0x0A, 0xFF} gives 0aff.
            sb.Append(hash[i].ToString("x2"));
        }

        return sb.ToString();
    }

    public static bool IsPrimaryInteropAssembly(this Assembly assembly)
    {
        // A null assembly yields false.
        return assembly?.GetCustomAttribute<PrimaryInteropAssemblyAttribute>() != null;
    }
}
