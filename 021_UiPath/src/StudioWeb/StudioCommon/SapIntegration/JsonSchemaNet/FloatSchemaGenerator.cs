/*
 * Bounds float numbers by float's range, roughly ±3.4e38, held as doubles.
 */
namespace UiPath.StudioWeb.StudioCommon.SapIntegration.JsonSchemaNet;

internal sealed class FloatSchemaGenerator()
    : DoubleSchemaGenerator<float>(float.MinValue, float.MaxValue);
