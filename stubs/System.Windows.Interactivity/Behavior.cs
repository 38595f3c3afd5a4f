// Stand-in for System.Windows.Interactivity's Behavior and Behavior<T>: a behavior attached to an
// element gets OnAttached, and OnDetaching when it is taken off.

namespace System.Windows.Interactivity
{
    /// <summary>
    /// Derives from DependencyObject, unlike the library's Behavior, which derives from Animatable
    /// and implements IAttachedObject, so this stub has no Freezable cloning and no
    /// AssociatedObjectChanged event.
    /// </summary>
    public abstract class Behavior : DependencyObject
    {
        private readonly Type _associatedType;

        internal Behavior(Type associatedType) => _associatedType = associatedType;

        protected DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == AssociatedObject)
            {
                return;
            }
            if (AssociatedObject != null)
            {
                throw new InvalidOperationException("The behavior is already attached to another element.");
            }
            if (dependencyObject != null && !_associatedType.IsInstanceOfType(dependencyObject))
            {
                throw new InvalidOperationException($"The behavior can only be attached to {_associatedType.Name}.");
            }
            AssociatedObject = dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            if (AssociatedObject == null)
            {
                return;
            }
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected Behavior() : base(typeof(T))
        {
        }

        protected new T AssociatedObject => (T)base.AssociatedObject;
    }
}
