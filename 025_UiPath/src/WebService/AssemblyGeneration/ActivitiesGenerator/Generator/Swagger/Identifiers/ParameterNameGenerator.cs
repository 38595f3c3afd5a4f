/*
 * Names operation parameters from NSwag's default parameter names, made valid identifiers with a
 * lowercase first letter. When two parameters of one operation end up with the same name, each
 * gets its location kind appended.
 */
using System.Collections.Generic;
using System.Linq;
using NSwag;
using NSwag.CodeGeneration;
using UiPath.Studio.Shared;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Swagger.Identifiers;

public sealed class ParameterNameGenerator : IParameterNameGenerator
{
    private readonly IParameterNameGenerator _defaultParameterNameGenerator = new DefaultParameterNameGenerator();

    public string Generate(OpenApiParameter parameter, IEnumerable<OpenApiParameter> allParameters)
    {
        var parameterName = GenerateNameInternal(parameter, allParameters);

        // Every other parameter is renamed the same way and compared. The check is symmetric, so
        // both sides of a clash get a suffix, e.g. id in path and query becomes idPath and
        // idQuery.
        if (allParameters.Where(p => p != parameter).Any(p => GenerateNameInternal(p, allParameters) == parameterName))
        {
            return parameterName + parameter.Kind.ToString();
        }

        return parameterName;
    }

    private string GenerateNameInternal(OpenApiParameter parameter, IEnumerable<OpenApiParameter> allParameters)
    {
        var name = _defaultParameterNameGenerator.Generate(parameter, allParameters);
        name = name.ToValidIdentifier();
        // Only the first character is lowercased; the rest keeps the casing produced above.
        return char.ToLowerInvariant(name[0]) + name.Substring(1);
    }
}
