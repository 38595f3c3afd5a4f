namespace UiPath.ActivityCompiler;

/// <summary>
/// An assembly the compiler produced: the file it is to be written to and its compiled bytes.
/// </summary>
public sealed record CompiledAssemblyInfo(string AssemblyFilePath, MemoryStream AssemblyStream);
