/*
 * Limits ushort values to integers from 0 to 65535.
 */
namespace UiPath.StudioWeb.StudioCommon.SapIntegration.JsonSchemaNet;

internal sealed class UInt16SchemaGenerator()
    : IntegerSchemaGenerator<ushort>(ushort.MinValue, ushort.MaxValue);
