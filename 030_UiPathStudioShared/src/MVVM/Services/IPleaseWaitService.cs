/*
 * Parameterless void delegate for a unit of work.
 */
namespace UiPath.Studio.Shared.MVVM.Services
{
    public delegate void PleaseWaitWorkDelegate();
}
