/*
 * Delegates that take their target as an explicit first argument, for actions and for event
 * handlers.
 */
namespace UiPath.Studio.Shared.MVVM
{
    public delegate void OpenInstanceActionHandler<TTarget>(TTarget @this);

    public delegate void OpenInstanceEventHandler<TTarget, TEventArgs>(TTarget @this, object sender, TEventArgs e);
}
