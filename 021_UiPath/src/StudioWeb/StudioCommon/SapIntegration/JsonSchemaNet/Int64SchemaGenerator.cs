/*
 * Limits long values to integers within long's full range.
 */
namespace UiPath.StudioWeb.StudioCommon.SapIntegration.JsonSchemaNet;

internal sealed class Int64SchemaGenerator()
    : IntegerSchemaGenerator<long>(long.MinValue, long.MaxValue);
