/*
 * Bounds decimal numbers by decimal's range converted to double, about ±7.9e28.
 */
namespace UiPath.StudioWeb.StudioCommon.SapIntegration.JsonSchemaNet;

internal sealed class DecimalSchemaGenerator()
    : DoubleSchemaGenerator<decimal>((double)decimal.MinValue, (double)decimal.MaxValue);
