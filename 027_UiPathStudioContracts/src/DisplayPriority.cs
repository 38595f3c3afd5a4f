/*
 * Three priority levels, Low, Normal and High, valued 0 to 2.
 */
namespace UiPath.Studio.Contracts
{
    public enum DisplayPriority
    {
        Low,
        Normal,
        High
    }
}
