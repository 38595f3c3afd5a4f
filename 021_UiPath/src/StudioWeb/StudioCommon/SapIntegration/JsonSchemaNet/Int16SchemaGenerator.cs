/*
 * Limits short values to integers from -32768 to 32767.
 */
namespace UiPath.StudioWeb.StudioCommon.SapIntegration.JsonSchemaNet;

internal sealed class Int16SchemaGenerator()
    : IntegerSchemaGenerator<short>(short.MinValue, short.MaxValue);
