/*
 * Returns a nullable icon opacity for an item, and T is contravariant.
 */
namespace UiPath.Studio.Contracts
{
    public interface IIconOpacityService<in T>
    {
        double? GetIconOpacity(T item);
    }
}
