// Stand-in for the Blend behaviours library (System.Windows.Interactivity): a behaviour is attached to
// one element, and its OnAttached and OnDetaching run as it is attached and detached.
namespace System.Windows.Interactivity
{
    public abstract class Behavior<T> : DependencyObject where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            if (AssociatedObject != null)
                throw new InvalidOperationException("The behavior is already attached.");
            AssociatedObject = dependencyObject as T
                ?? throw new InvalidOperationException("The behavior cannot be attached to " + dependencyObject?.GetType().Name + ".");
            OnAttached();
        }

        public void Detach()
        {
            if (AssociatedObject == null)
                return;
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
}
