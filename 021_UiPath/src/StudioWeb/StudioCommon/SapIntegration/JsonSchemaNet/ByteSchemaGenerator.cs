/*
 * Limits byte values to integers from 0 to 255.
 */
namespace UiPath.StudioWeb.StudioCommon.SapIntegration.JsonSchemaNet;

internal sealed class ByteSchemaGenerator()
    : IntegerSchemaGenerator<byte>(byte.MinValue, byte.MaxValue);
