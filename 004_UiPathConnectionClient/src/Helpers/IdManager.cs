/*
 * Lazily assigns nonzero ids per TTag, with zero meaning unassigned. When two threads race, the
 * first id written wins.
 */
using System.Threading;

namespace UiPath.ConnectionClient.Helpers;

internal static class IdManager<TTag>
{
    private static int _lastId;

    public static int GetId(ref int id)
    {
        if (id != 0) return id;
        int newId;
        do newId = Interlocked.Increment(ref _lastId);
        while (newId == 0);
        Interlocked.CompareExchange(ref id, newId, 0);
        return id;
    }
}
