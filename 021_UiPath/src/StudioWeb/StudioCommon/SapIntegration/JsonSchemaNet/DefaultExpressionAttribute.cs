/*
 * An attribute that puts its text into a schema's default keyword through a
 * DefaultExpressionIntent. It may appear several times on classes, structs, enums, properties,
 * fields and interfaces, and each instance adds its own intent.
 */
namespace UiPath.StudioWeb.StudioCommon.SapIntegration.JsonSchemaNet;

using System;
using Json.Schema.Generation;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Interface, AllowMultiple = true)]
public class DefaultExpressionAttribute : ConditionalAttribute, IAttributeHandler
{
    public DefaultExpressionAttribute(string description)
    {
        Description = description;
    }

    public string Description { get; }

    void IAttributeHandler.AddConstraints(SchemaGenerationContextBase context, Attribute attribute)
    {
        context.Intents.Add(new DefaultExpressionIntent(Description));
    }
}
