/*
 * Immutable pair of a generated class name and its C# source; ToString returns the source.
 */
namespace UiPath.ActivityCompiler.CompilerV3;

public readonly struct CodeItem
{
    public CodeItem(string name, string code)
    {
        Name = name;
        Code = code;
    }

    public string Name { get; }
    public string Code { get; }

    public override string ToString() => Code;
}
