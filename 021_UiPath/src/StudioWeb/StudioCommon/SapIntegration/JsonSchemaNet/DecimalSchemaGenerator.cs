namespace UiPath.StudioWeb.StudioCommon.SapIntegration.JsonSchemaNet;

internal sealed class DecimalSchemaGenerator()
    : IntegerSchemaGenerator<decimal>(decimal.MinValue, decimal.MaxValue);
