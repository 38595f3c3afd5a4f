/*
 * Generate arguments for a property: Validate first requires a non-blank PropertyName, then runs
 * the base checks.
 */
namespace UiPath.Studio.JitAssemblyCompiler.CustomTypes;

public sealed class UseCustomTypePropertyArgs : CustomTypeGenerateArgs
{
	public string? PropertyName { get; init; }

	public override T Validate<T>()
	{
		if (string.IsNullOrWhiteSpace(PropertyName))
		{
			throw new ArgumentException("PropertyName");
		}
		return base.Validate<T>();
	}
}
