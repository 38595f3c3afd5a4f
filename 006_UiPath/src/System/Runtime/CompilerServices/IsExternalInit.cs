/*
 * Supplies the marker type that init accessors and records need.
 */
namespace System.Runtime.CompilerServices;

internal class IsExternalInit
{
}
