using System.IO.Abstractions;
using System.Reflection;
using UiPath.Studio.Shared.MVVM;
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

    [Fact]
    public void EventInvoker_keeps_calling_subscribers_after_one_throws()
    {
        var called = new List<string>();
        EventHandler handler = (_, _) => called.Add("first");
        handler += (_, _) => throw new InvalidOperationException("boom");
        handler += (_, _) => called.Add("third");

        handler.SafeInvoke(this);

        Assert.Equal(new[] { "first", "third" }, called);
    }

    [Fact]
    public void BindingFlagsHelper_clears_non_public_only_when_asked_and_only_adds_the_rest()
    {
        Assert.Equal(BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy,
            BindingFlagsHelper.GetFinalBindingFlags(true, false, false));
        Assert.Equal(BindingFlagsHelper.DefaultBindingFlags | BindingFlags.Static,
            BindingFlagsHelper.GetFinalBindingFlags(false, true));
    }

    [Fact]
    public void AssemblyExtensions_reads_the_title_and_gives_an_empty_copyright_when_there_is_none()
    {
        var assembly = typeof(EventInvoker).Assembly;

        Assert.Equal("UiPath.Studio.Library", assembly.Title());
        Assert.Equal(string.Empty, assembly.Copyright());
    }
}
