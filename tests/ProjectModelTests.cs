using System.Activities;
using System.Activities.DesignViewModels;
using System.ComponentModel;
using System.Reflection;
using System.Text.Json.Nodes;
using Microsoft.CodeAnalysis;
using UiPath.StudioCommon.CustomEntities;
using UiPath.StudioCommon.Expressions;
using UiPath.StudioWeb.StudioCommon.Bindings;
using UiPath.StudioWeb.StudioCommon.Bindings.Json;
using UiPath.StudioWeb.StudioCommon.EntryPoints;
using UiPath.StudioWeb.StudioCommon.SapIntegration;
using Xunit;

namespace UiPath.Tests;

public class ProjectModelTests
{
    private static JsonNode Schema(params UiPathAutomationArgument[] arguments) =>
        EntryPointsSchemaGenerator.GenerateSchema(new UiPathAutomation(
            [new UiPathAutomationEntryPoint("id-1", "Main.xaml", "process", arguments)],
            ExpressionLanguage.CSharp));

    [Fact]
    public void EntryPointSchemaListsInputsWithRequiredAndOutputs()
    {
        var schema = Schema(
            new UiPathAutomationArgument("customer", typeof(string), ArgumentDirection.In, true),
            new UiPathAutomationArgument("retries", typeof(int), ArgumentDirection.In, false, "3"),
            new UiPathAutomationArgument("total", typeof(decimal), ArgumentDirection.Out, false));

        var entryPoint = schema["entryPoints"]![0]!;
        Assert.Equal("Main.xaml", (string)entryPoint["filePath"]!);
        Assert.Equal("id-1", (string)entryPoint["uniqueId"]!);
        var input = entryPoint["input"]!;
        Assert.Equal("string", (string)input["properties"]!["customer"]!["type"]!);
        Assert.Equal("integer", (string)input["properties"]!["retries"]!["type"]!);
        Assert.Equal(3, (int)input["properties"]!["retries"]!["default"]!);
        Assert.Equal(["customer"], input["required"]!.AsArray().Select(n => (string)n!));
        Assert.Null(entryPoint["output"]!["required"]);
        Assert.Null(input["properties"]!["total"]);
        Assert.Equal("number", (string)entryPoint["output"]!["properties"]!["total"]!["type"]!);
    }

    [Fact]
    public void FloatingPointArgumentsKeepTheirFullRange()
    {
        var properties = Schema(
            new UiPathAutomationArgument("ratio", typeof(double), ArgumentDirection.InOut, false),
            new UiPathAutomationArgument("scale", typeof(float), ArgumentDirection.In, false))
            ["entryPoints"]![0]!["input"]!["properties"]!;

        Assert.Equal(double.MaxValue, (double)properties["ratio"]!["maximum"]!);
        Assert.Equal(double.MinValue, (double)properties["ratio"]!["minimum"]!);
        Assert.Equal(float.MaxValue, (double)properties["scale"]!["maximum"]!);
    }

    [Fact]
    public void BindingsLoadPerActivityWithDefaultsApplied()
    {
        var bindings = ActivityPackageBindings.LoadFrom(typeof(ProjectModelTests).Assembly);

        Assert.Equal(["Pkg.AddQueueItem", "Pkg.GetQueueItem"], bindings.ActivityBindings.Keys);
        var add = Assert.Single(bindings.ActivityBindings["Pkg.AddQueueItem"]);
        Assert.Null(add.Activities);
        Assert.Equal(ValueSource.Property, add.DefaultValueSource);
        Assert.Equal(ValueSource.Property, add.Key.ValueSource);
        Assert.Equal(ValueSource.Property, add.Values["name"].ValueSource);
        Assert.Equal(ValueSource.Constant, add.Values["folder"].ValueSource);
        Assert.Equal("Shared", add.Values["folder"].Value);
        // A sub-binding limited to one activity is kept only under that activity.
        Assert.Equal(["folder"], add.SubBindings.Select(b => b.Type));
        var get = Assert.Single(bindings.ActivityBindings["Pkg.GetQueueItem"]);
        Assert.Equal(["filter", "folder"], get.SubBindings.Select(b => b.Type));
        Assert.Equal(ValueSource.Property, get.SubBindings[0].Key.ValueSource);
    }

    [Fact]
    public void BindingsWithoutTheFileAreNull()
    {
        Assert.Null(ActivityPackageBindings.LoadFrom(typeof(object).Assembly));
    }

    [Fact]
    public void BindingsRoundTripThroughAStreamWithAByteOrderMark()
    {
        var bindings = ActivityPackageBindings.LoadFrom(typeof(ProjectModelTests).Assembly);
        using var stream = new MemoryStream();
        stream.Write(System.Text.Encoding.UTF8.GetPreamble());
        bindings.Serialize(stream);
        stream.Position = 0;

        var read = ActivityPackageBindings.Deserialize(stream);

        Assert.Equal("Shared", read.ActivityBindings["Pkg.GetQueueItem"][0].Values["folder"].Value);
    }

    private static IReadOnlyDictionary<string, MetadataReference> RuntimeReferences() =>
        ((string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES")!).Split(Path.PathSeparator)
            .GroupBy(Path.GetFileNameWithoutExtension)
            .ToDictionary(g => g.Key!, g => (MetadataReference)MetadataReference.CreateFromFile(g.First()));

    private static EntitiesBundle PersonBundle(bool notify) => new([
        new EntityType
        {
            Name = "Person",
            GenerateChangeNotifications = notify,
            Properties =
            [
                new EntityProperty { Name = "Name", Type = (EntityTypeReference)typeof(string) },
                new EntityProperty
                {
                    Name = "Age", Type = (EntityTypeReference)typeof(int),
                    Attributes = [new EntityAttribute
                    {
                        Type = (EntityTypeReference)typeof(DescriptionAttribute),
                        ConstructorArguments = [new EntityAttributeValue { Type = (EntityTypeReference)typeof(string), Value = "years" }],
                    }],
                },
            ],
        }]);

    private static Type CompilePerson(bool notify)
    {
        var result = new CustomEntityCompilerService().Compile(PersonBundle(notify), new CustomDataTypesCompilerOptions
        {
            AssemblyName = "CustomTypes" + Guid.NewGuid().ToString("N"),
            Namespace = "My.Types",
            AvailableReferences = RuntimeReferences(),
        });

        Assert.True(result.Success, string.Join(Environment.NewLine, result.CompilationErrors));
        return Assembly.Load(result.Bytes).GetTypes().Single(t => t.Name == "Person");
    }

    [Fact]
    public void CustomEntitiesCompileToTypesWithTheirPropertiesAndAttributes()
    {
        var person = CompilePerson(notify: false);

        Assert.Equal(typeof(string), person.GetProperty("Name")!.PropertyType);
        Assert.Equal("years", person.GetProperty("Age")!.GetCustomAttribute<DescriptionAttribute>()!.Description);
    }

    [Fact]
    public void NotifyingCustomEntitiesRaiseChangingAndChangedWithOldAndNewValues()
    {
        var person = Activator.CreateInstance(CompilePerson(notify: true))!;
        var seen = new List<string>();
        ((INotifyPropertyChanging)person).PropertyChanging += (_, e) => seen.Add("changing " + e.PropertyName + " " + ((System.Runtime.CompilerServices.ITuple)e)[0]);
        ((INotifyPropertyChanged)person).PropertyChanged += (_, e) => seen.Add("changed " + e.PropertyName + " " + ((System.Runtime.CompilerServices.ITuple)e)[1]);

        person.GetType().GetProperty("Age")!.SetValue(person, 5);

        Assert.Equal(["changing Age 0", "changed Age 5"], seen);
        Assert.Equal(5, person.GetType().GetProperty("Age")!.GetValue(person));
    }

    [Fact]
    public void CustomEntitiesNeedTheirReferences()
    {
        Assert.Throws<ArgumentException>(() => new CustomEntityCompilerService().Compile(PersonBundle(false),
            new CustomDataTypesCompilerOptions { AssemblyName = "A", Namespace = "N", AvailableReferences = new Dictionary<string, MetadataReference>() }));
    }
}
