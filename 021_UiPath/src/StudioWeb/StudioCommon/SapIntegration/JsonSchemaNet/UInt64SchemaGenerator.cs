/*
 * Limits ulong values to integers from 0 to ulong.MaxValue.
 */
namespace UiPath.StudioWeb.StudioCommon.SapIntegration.JsonSchemaNet;

internal sealed class UInt64SchemaGenerator()
    : IntegerSchemaGenerator<ulong>(ulong.MinValue, ulong.MaxValue);
