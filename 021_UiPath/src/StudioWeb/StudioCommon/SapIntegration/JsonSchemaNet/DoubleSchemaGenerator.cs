/*
 * Bounds double numbers by double.MinValue and double.MaxValue.
 */
namespace UiPath.StudioWeb.StudioCommon.SapIntegration.JsonSchemaNet;

internal sealed class DoubleSchemaGenerator()
    : DoubleSchemaGenerator<double>(double.MinValue, double.MaxValue);
