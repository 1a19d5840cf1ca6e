// Stand-in for System.Windows.Interactivity (Blend SDK): Behavior<T>, a piece of behaviour attached to a WPF object.
using System.Windows;

namespace System.Windows.Interactivity
{
    public abstract class Behavior<T> : DependencyObject where T : DependencyObject
    {
        public T AssociatedObject { get; private set; }

        public void Attach(T obj) { AssociatedObject = obj; OnAttached(); }
        public void Detach() { OnDetaching(); AssociatedObject = null; }
        protected virtual void OnAttached() { }
        protected virtual void OnDetaching() { }
    }
}
