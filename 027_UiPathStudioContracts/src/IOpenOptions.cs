/*
 * Options passed when opening an item; ReadOnly is the only one declared here.
 */
using UiPath.Shared;

namespace UiPath.Studio.Contracts
{
    public interface IOpenOptions
    {
        bool ReadOnly { get; }
    }
}
