/*
 * Limits int values to integers from int.MinValue to int.MaxValue.
 */
namespace UiPath.StudioWeb.StudioCommon.SapIntegration.JsonSchemaNet;

internal sealed class Int32SchemaGenerator()
    : IntegerSchemaGenerator<int>(int.MinValue, int.MaxValue);
