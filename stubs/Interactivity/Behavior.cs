// Stand-in for System.Windows.Interactivity (not served as a package here): only the members of
// Behavior<T> that the program's behaviours use.
namespace System.Windows.Interactivity
{
    /// <summary>
    /// Adds behaviour to the object it is attached to.
    /// </summary>
    public abstract class Behavior<T> : DependencyObject where T : DependencyObject
    {
        public T AssociatedObject { get; private set; }

        public void Attach(DependencyObject associatedObject)
        {
            AssociatedObject = (T)associatedObject;
            OnAttached();
        }

        public void Detach()
        {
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
