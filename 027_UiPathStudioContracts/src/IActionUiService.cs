/*
 * Lists action control descriptions for an item; T is contravariant.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Contracts
{
    public interface IActionUiService<in T>
    {
        IEnumerable<ActionControlDescription> EnumerateActions(T item);
    }
}
