/*
 * Ordering numbers for the start, middle and end of a 0 to 100 range.
 */
namespace UiPath.Studio.App.Desktop.Collections;

public static class OrderNumberRange
{
    public const double First = 0.0;

    public const double Mid = 50.0;

    public const double Last = 100.0;
}
