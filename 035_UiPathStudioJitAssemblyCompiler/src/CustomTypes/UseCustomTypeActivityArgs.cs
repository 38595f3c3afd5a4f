/*
 * Generate arguments for an activity, with no members beyond its base.
 */
namespace UiPath.Studio.JitAssemblyCompiler.CustomTypes;

public sealed class UseCustomTypeActivityArgs : CustomTypeGenerateArgs
{
}
