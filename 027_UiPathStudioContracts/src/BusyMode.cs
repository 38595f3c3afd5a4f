/*
 * Two modes a busy scope can carry: Blocking or NonBlocking.
 */
namespace UiPath.Studio.Contracts
{
    public enum BusyMode
    {
        Blocking, 
        NonBlocking
    }
}
