/*
 * Stand-in for Interaction and BehaviorCollection of System.Windows.Interactivity, which no
 * package registry here serves. GetBehaviors gives each element one collection, held in an
 * attached property so that it and its behaviors share the element's inheritance context; each
 * behavior added to it is attached to the element, and each one removed is detached.
 */
using System.Collections.Specialized;

namespace System.Windows.Interactivity
{
	public static class Interaction
	{
		private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached("ElementBehaviors", typeof(BehaviorCollection), typeof(Interaction));

		public static BehaviorCollection GetBehaviors(DependencyObject element)
		{
			BehaviorCollection behaviors = (BehaviorCollection)element.GetValue(BehaviorsProperty);
			if (behaviors == null)
			{
				behaviors = new BehaviorCollection(element);
				element.SetValue(BehaviorsProperty, behaviors);
			}
			return behaviors;
		}
	}

	public sealed class BehaviorCollection : FreezableCollection<Behavior>
	{
		private readonly DependencyObject _element;

		internal BehaviorCollection(DependencyObject element)
		{
			_element = element;
			((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
		}

		private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.OldItems != null)
			{
				foreach (Behavior behavior in e.OldItems)
				{
					behavior.Detach();
				}
			}
			if (e.NewItems != null)
			{
				foreach (Behavior behavior in e.NewItems)
				{
					behavior.Attach(_element);
				}
			}
		}

		protected override Freezable CreateInstanceCore()
		{
			return new BehaviorCollection(_element);
		}
	}
}
