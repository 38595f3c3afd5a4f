/*
 * Checks that the Swagger identifier generators give usable C# names: a client name taken from an
 * operation's tag, and a parameter name that would otherwise be a keyword.
 */
using Microsoft.CodeAnalysis.CSharp;
using NSwag;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Swagger.Identifiers;
using Xunit;

namespace UiPath.Tests;

public class SharedLayerTests
{
    /// <summary>
    /// A name passes only if Roslyn accepts it as an identifier and it is not a keyword; "class"
    /// has a valid identifier shape but is a keyword, so it fails.
    /// </summary>
    private static bool IsUsableIdentifier(string name) =>
        SyntaxFacts.IsValidIdentifier(name) && SyntaxFacts.GetKeywordKind(name) == SyntaxKind.None;

    /// <summary>
    /// A tag that starts with a digit is expected to get a leading underscore ("2fa" gives "_2fa");
    /// a tag that is already valid is kept as it is.
    /// </summary>
    [Theory]
    [InlineData("2fa", "_2fa")]
    [InlineData("Users", "Users")]
    public void ClientNamesFromTagsAreValidClassNames(string tag, string expected)
    {
        var operation = new OpenApiOperation();
        operation.Tags.Add(tag);

        var name = new MethodNameGenerator().GetClientName(new OpenApiDocument(), "/users", "get", operation);

        Assert.Equal(expected, name);
    }

    [Fact]
    public void AParameterNamedAsAKeywordGetsAUsableIdentifier()
    {
        var parameter = new OpenApiParameter { Name = "class", Kind = OpenApiParameterKind.Query };

        var name = new ParameterNameGenerator().Generate(parameter, new[] { parameter });

        Assert.True(IsUsableIdentifier(name), name);
    }
}
