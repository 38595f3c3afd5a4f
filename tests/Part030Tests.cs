/*
 * Unit tests for small shared helpers: the command-line tool lookup with its dotnet start info,
 * fault-tolerant event invocation, a collection that relays its items' property changes,
 * whole-form validation, binding-flag composition and assembly attribute readers. Each test builds
 * its own inputs. The private Item class is a minimal change notifier, and NameForm is a validated
 * form whose single rule always fails.
 */
using System.ComponentModel;
using System.IO.Abstractions;
using System.Reflection;
using UiPath.Studio.Shared.MVVM;
using UiPath.Studio.Plugin.Workflow.ExpressionEditor.ExpressionTextBoxEnhancements.ConditionBuilder;
using UiPath.Studio.Shared.Utilities;
using UiPath.Studio.Shared.Validation;
using Xunit;

namespace UiPath.Tests;

public class Part030Tests
{
    [Fact]
    public void CommandLineUtils_falls_back_to_the_portable_dll_and_starts_it_with_dotnet()
    {
        // A fresh temp folder is used, and the finally block deletes it even when an assertion
        // fails.
        var folder = Directory.CreateTempSubdirectory().FullName;
        try
        {
            var fileSystem = new FileSystem();
            // An empty folder yields null. Once tool.dll exists, a request for "tool.exe" is
            // answered with the tool.dll path.
            Assert.Null(CommandLineUtils.GetExeOrPortableCommandLinePath(fileSystem, folder, "tool"));

            File.WriteAllText(Path.Combine(folder, "tool.dll"), "");
            var path = CommandLineUtils.GetExeOrPortableCommandLinePath(fileSystem, folder, "tool.exe");
            Assert.Equal(Path.Combine(folder, "tool.dll"), path);

            var startInfo = CommandLineUtils.GetDotnetStartInfo(path, "--version");
            Assert.Equal("dotnet", startInfo.FileName);
            // The dll path is quoted ahead of the remaining arguments, so a path with spaces stays
            // a single argument to dotnet.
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

        // The second subscriber throws. SafeInvoke must still reach the third subscriber and must
        // not rethrow, or the assertion below would never run.
        handler.SafeInvoke(this);

        Assert.Equal(new[] { "first", "third" }, called);
    }

    private sealed class Item : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void Change() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Value"));
    }

    [Fact]
    public void MonitoredObservableCollection_reports_changes_of_the_items_it_holds_and_of_no_others()
    {
        var first = new Item();
        var changed = new List<object>();
        var collection = new MonitoredObservableCollection<Item>(new[] { first });
        collection.ItemPropertyChanged += (sender, _) => changed.Add(sender);

        first.Change();
        // Clear has to stop listening to the removed item, so the Change call after it must not
        // add a second entry.
        collection.Clear();
        first.Change();

        Assert.Equal(new object[] { first }, changed);
    }

    private sealed class NameForm : NotifyDataErrorInfoImpl
    {
        /// <summary>
        /// The rule ignores its input and always reports "Taken" for Name, so any validation pass
        /// that covers Name leaves the form invalid.
        /// </summary>
        public NameForm() => AddRule(new ValidationRule(_ => new ValidationResult(ValidationStatus.Invalid, "Taken")), new[] { "Name" });
        /// <summary>
        /// By the INotifyPropertyChanged convention, a null property name means that all properties
        /// changed.
        /// </summary>
        public void RefreshAll() => OnPropertyChanged(null);
        protected override Dictionary<string, object> GetPropertiesValues() => new() { ["Name"] = "Main" };
    }

    [Fact]
    public void NotifyDataErrorInfoImpl_validates_every_property_on_a_change_of_all_properties()
    {
        var form = new NameForm();

        form.RefreshAll();

        Assert.False(form.IsValid);
    }

    [Fact]
    public void BindingFlagsHelper_clears_non_public_only_when_asked_and_only_adds_the_rest()
    {
        // With only the first flag set, the result is exactly Instance, Public and
        // FlattenHierarchy. With the second flag set instead, Static is added to
        // DefaultBindingFlags and nothing is removed.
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
