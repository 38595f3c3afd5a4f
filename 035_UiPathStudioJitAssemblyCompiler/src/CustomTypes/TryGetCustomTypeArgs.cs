/*
 * Custom-type lookup arguments, adding nothing to the inherited base members.
 */
namespace UiPath.Studio.JitAssemblyCompiler.CustomTypes;

public class TryGetCustomTypeArgs : CustomTypeArgsBase
{
}
