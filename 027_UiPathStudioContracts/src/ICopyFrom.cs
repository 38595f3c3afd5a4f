/*
 * Implementers copy state into themselves from another instance of T.
 */
namespace UiPath.Studio.Contracts
{
    public interface ICopyFrom<T>
    {
        void CopyFrom(T other);
    }
}
