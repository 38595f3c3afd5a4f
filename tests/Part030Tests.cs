using System.IO.Abstractions;
using UiPath.Studio.Shared.Utilities;
using Xunit;

namespace UiPath.Tests;

public class Part030Tests
{
    [Fact]
    public void CommandLineUtils_falls_back_to_the_portable_dll_and_starts_it_with_dotnet()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        try
        {
            var fileSystem = new FileSystem();
            Assert.Null(CommandLineUtils.GetExeOrPortableCommandLinePath(fileSystem, folder, "tool"));

            File.WriteAllText(Path.Combine(folder, "tool.dll"), "");
            var path = CommandLineUtils.GetExeOrPortableCommandLinePath(fileSystem, folder, "tool.exe");
            Assert.Equal(Path.Combine(folder, "tool.dll"), path);

            var startInfo = CommandLineUtils.GetDotnetStartInfo(path, "--version");
            Assert.Equal("dotnet", startInfo.FileName);
            Assert.Equal($"\"{path}\" --version", startInfo.Arguments);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }
}
