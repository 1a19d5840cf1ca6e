// Stand-in for System.Windows.Interactivity (Blend SDK): Behavior<T>, a piece of behaviour attached to a WPF object.
// Nothing in the project attaches one (no Interaction.GetBehaviors use), so nothing here attaches either.
using System.Windows;

namespace System.Windows.Interactivity
{
    public abstract class Behavior<T> : DependencyObject where T : DependencyObject
    {
        public T AssociatedObject { get; }
        protected virtual void OnAttached() { }
    }
}
