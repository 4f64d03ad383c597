/*
 * Stand-in for the Behavior types of System.Windows.Interactivity, which no package registry here
 * serves: only what the editor's behaviors call. A behavior is an Animatable so that, held in the
 * element's behavior collection, it sits in the element's inheritance context and its bindings
 * see the element's DataContext.
 */
using System.Windows.Media.Animation;

namespace System.Windows.Interactivity
{
	public abstract class Behavior : Animatable
	{
		private DependencyObject _associatedObject;

		protected DependencyObject AssociatedObject
		{
			get { return _associatedObject; }
		}

		internal void Attach(DependencyObject element)
		{
			_associatedObject = element;
			OnAttached();
		}

		internal void Detach()
		{
			OnDetaching();
			_associatedObject = null;
		}

		protected virtual void OnAttached()
		{
		}

		protected virtual void OnDetaching()
		{
		}

		protected override Freezable CreateInstanceCore()
		{
			return (Freezable)Activator.CreateInstance(GetType());
		}
	}

	public abstract class Behavior<T> : Behavior where T : DependencyObject
	{
		protected new T AssociatedObject
		{
			get { return (T)base.AssociatedObject; }
		}
	}
}
