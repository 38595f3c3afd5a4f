/*
 * Tagged value holding a string, int or float for a custom segmentation option; each Create
 * overload fills one slot and sets ValueType, which picks the slot GetGenericStringValue reads.
 */
namespace UiPath.Studio.OnlineServices.Services.Proteus;

internal sealed record ProteusCustomOptionValue
{
    public static ProteusCustomOptionValue Create(string value) =>
        new() { StringValue = value, ValueType = ProteusValueType.String };

    public static ProteusCustomOptionValue Create(int value) =>
        new() { IntValue = value, ValueType = ProteusValueType.Int };

    public static ProteusCustomOptionValue Create(float value) =>
        new() { FloatValue = value, ValueType = ProteusValueType.Float };

    public string StringValue { get; set; }
    public int? IntValue { get; set; }
    public float? FloatValue { get; set; }
    public ProteusValueType? ValueType { get; set; }

    public override string ToString() => GetGenericStringValue() ?? string.Empty;

    /// <summary>
    /// Null when ValueType is unset or its slot is empty, which ToString turns into an empty
    /// string; numbers format with the current culture.
    /// </summary>
    public string GetGenericStringValue() => ValueType switch
    {
        ProteusValueType.String => StringValue,
        ProteusValueType.Int => IntValue?.ToString(),
        ProteusValueType.Float => FloatValue?.ToString(),
        _ => null
    };
}
