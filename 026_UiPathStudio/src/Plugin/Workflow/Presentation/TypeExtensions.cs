/*
 * Declares four read-only contracts that each expose a Type. ITypeVariant also carries array and
 * enum flags alongside its original type.
 */
using System;

namespace UiPath.Studio.Plugin.Workflow.Presentation
{
    public interface IActivityType
    {
        Type ActivityType { get; }
    }

    public interface IArgumentType
    {
        Type ArgumentType { get; }
    }

    public interface IExpressionType
    {
        Type ExpressionType { get; }
    }

    public interface ITypeVariant
    {
        bool IsArray { get; }
        bool IsEnum { get; }
        Type OriginalType { get; }
    }
}
