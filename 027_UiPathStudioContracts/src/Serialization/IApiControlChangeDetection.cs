/*
 * Records a reference value and reports whether the current value differs.
 */
namespace UiPath.Studio.Contracts.Serialization
{
    public interface IApiControlChangeDetection
    {
        void SaveReferenceValue();
        bool HasChanged();
    }
}
