/*
 * Tests the unused-packages resolver and the Visual Basic condition tokenizer. The resolver is
 * checked once end to end on a source file and package assemblies. It is checked again through its
 * static overload, which takes each package's assembly names and the names the code uses. The
 * tokenizer tests parse a chain of conditions into left operand, operator and right operand, and
 * write expressions back. They also check that a chain mixing And with Or is refused, and they
 * read an operator's description attribute.
 */
using System.ComponentModel;
using System.Reflection;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.Workflow.CodeAnalysis;
using UiPath.Studio.Workflow.CodeAnalysis.UnusedPackagesResolver.Models;
using Xunit;
using UnusedPackagesResolverService = UiPath.Studio.Workflow.CodeAnalysis.UnusedPackagesResolver.UnusedPackagesResolver;

namespace UiPath.Tests;

/// <summary>
/// Expression analysis (part 024): unused packages of a project's code, and Visual Basic
/// conditions read into the condition builder's models and written back.
/// </summary>
public class Part024Tests
{
    /// <summary>
    /// Minimal source file model in which the path also serves as display name and relative path.
    /// </summary>
    private sealed class CodeFile : ICodeSourceFileModel
    {
        public string FilePath { get; set; }
        public string SourceCode { get; set; }
        public string DisplayName => FilePath;
        public string RelativePath => FilePath;
    }

    [Fact]
    public async Task A_package_whose_assembly_the_code_uses_is_kept_and_the_others_are_unused()
    {
        var code = new CodeFile
        {
            FilePath = "Coded.cs",
            SourceCode = "public class Coded { public string Run() => Newtonsoft.Json.JsonConvert.SerializeObject(1); }"
        };
        // The package points at the file of the assembly actually loaded for JsonConvert, so the
        // code's call to it ties back to this package.
        var json = new PackageWithDependencies { Name = "Newtonsoft.Json", Assemblies = [typeof(Newtonsoft.Json.JsonConvert).Assembly.Location] };
        // The assembly path leads to no file, so nothing in the code can match this package and it
        // comes back as unused.
        var other = new PackageWithDependencies { Name = "Other.Package", Assemblies = ["/nowhere/Other.Package.dll"] };

        var unused = await new UnusedPackagesResolverService().GetUnusedPackages([], [code], [json, other], CancellationToken.None);

        Assert.Equal(["Other.Package"], unused.Select(p => p.Name));
    }

    [Fact]
    public void A_package_counts_as_used_by_its_name_or_by_any_of_its_assemblies()
    {
        var byName = new PackageWithDependencies { Name = "A" };
        var byAssembly = new PackageWithDependencies { Name = "B" };
        var unusedPackage = new PackageWithDependencies { Name = "C" };

        // Each package maps to its assembly names, and the second argument lists the names the
        // code uses. A is used by its own name with no assemblies and B through B.Core. C, matched
        // by neither, is the only one returned.
        var unused = UnusedPackagesResolverService.GetUnusedPackages(new()
        {
            [byName] = [],
            [byAssembly] = ["B.Core"],
            [unusedPackage] = ["C.Core"]
        }, ["A", "B.Core"]);

        Assert.Equal([unusedPackage], unused);
    }

    [Fact]
    public void Visual_Basic_conditions_are_read_into_models_and_written_back()
    {
        var tokenizer = new VisualBasicConditionTokenizer();

        // Every clause is joined by And, so one logical operator covers the whole list.
        var conditions = tokenizer.Parse("count > 1 And name.StartsWith(\"a\") And string.IsNullOrEmpty(title) = true And Not done");

        Assert.Equal(LogicalOperator.And, conditions.Operator);
        // Right operands keep their quotes. Clauses with no right operand, such as the
        // IsNullOrEmpty check compared to true or Not done, map to IsEmpty or IsFalse with a null
        // right side.
        Assert.Equal(
            [("count", Operator.GreaterThan, "1"), ("name", Operator.StartsWith, "\"a\""), ("title", Operator.IsEmpty, null), ("done", Operator.IsFalse, null)],
            conditions.Select(c => (c.Left, c.Operator, c.Right)));
        // Writing back an IsEmpty condition restores the IsNullOrEmpty form with = true, and the
        // logical operator is written in upper case.
        Assert.Equal("string.IsNullOrEmpty(title) = true", tokenizer.GetExpression("title", null, Operator.IsEmpty));
        Assert.Equal("AND", tokenizer.GetExpression(conditions.Operator));
    }

    [Fact]
    public void Conditions_mixing_And_and_Or_are_refused()
    {
        // A chain mixing And and Or cannot be held under one logical operator, so Parse throws.
        Assert.Throws<InvalidOperationException>(() => new VisualBasicConditionTokenizer().Parse("a > 1 And b < 2 Or c = 3"));
    }

    [Fact]
    public void Operators_are_described_from_the_parts_resources()
    {
        // The text is read from the DescriptionAttribute on the enum field itself.
        var description = typeof(Operator).GetField(nameof(Operator.GreaterThanOrEqual)).GetCustomAttribute<DescriptionAttribute>().Description;

        Assert.Equal("Greater than or equal", description);
    }
}
