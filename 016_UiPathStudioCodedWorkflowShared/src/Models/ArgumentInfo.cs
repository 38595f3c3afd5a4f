/*
 * Pairs an argument's type information with an optional default value expression, which stays null
 * when none is given.
 */
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;

namespace UiPath.Studio.CodedWorkflow.Shared.Models;

public class ArgumentInfo : IArgumentInfo
{
    public ITypeInfo TypeInfo { get; private set; }

    public string DefaultValueExpression { get; private set; }

    public ArgumentInfo(ITypeInfo typeInfo, string defaultValueExpression = null)
    {
        TypeInfo = typeInfo;
        DefaultValueExpression = defaultValueExpression;
    }
}
