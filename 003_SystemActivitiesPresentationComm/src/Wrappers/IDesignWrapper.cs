/*
 * Lets a design wrapper hand back its wrapped object as a requested reference type.
 */
namespace System.Activities.Presentation.Common.Wrappers
{
    public interface IDesignWrapper
    {
        T Unwrap<T>() where T: class;
    }
}
