/*
 * Limits uint values to integers from 0 to 4294967295.
 */
namespace UiPath.StudioWeb.StudioCommon.SapIntegration.JsonSchemaNet;

internal sealed class UInt32SchemaGenerator()
    : IntegerSchemaGenerator<uint>(uint.MinValue, uint.MaxValue);
