/*
 * Typed clone that returns T rather than object.
 */
namespace UiPath.Studio.Shared
{
    public interface ICloneable<T>
    {
        T Clone();
    }
}
