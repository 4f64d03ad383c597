/*
 * Moves the attached element into visual states named by two bindable strings, passing
 * PlayStoryboard as the useTransitions flag. GoToElementState calls
 * VisualStateManager.GoToElementState, which uses state groups defined on the element itself.
 * GoToState calls VisualStateManager.GoToState, which uses the states of the element's template.
 * Changes arrive through the static property callbacks, which forward to the overridable instance
 * methods. Values set before attachment are ignored there and replayed by OnAttached.
 */
using System.Windows;
using System.Windows.Interactivity;

namespace Black.Minecraft.Editor.Behaviors
{
	public class VisualStateBehavior : Behavior<FrameworkElement>
	{
		#region 注册依赖属性区域

		/// <summary>
		/// 播放 动画过渡 VisualState 中定义的过渡以及最终显示的动画
		/// </summary>
		public static readonly DependencyProperty PlayStoryboardProperty = DependencyProperty.Register("PlayStoryboard", typeof(bool),
			typeof(VisualStateBehavior), new UIPropertyMetadata(true));

		/// <summary>
		/// GotoElementState值发生变化
		/// </summary>
		public static readonly DependencyProperty GoToElementStateProperty = DependencyProperty.Register("GoToElementState", typeof(string),
			typeof(VisualStateBehavior), new UIPropertyMetadata(null, new PropertyChangedCallback(OnGoToElementStateChanged)));

		/// <summary>
		/// GotoState值发生变化
		/// </summary>
		public static readonly DependencyProperty GoToStateProperty = DependencyProperty.Register("GoToState", typeof(string),
			typeof(VisualStateBehavior), new UIPropertyMetadata(null, new PropertyChangedCallback(OnGoToStateChanged)));
		#endregion

		#region CLR属性

		/// <summary>
		/// 播放 动画过渡 VisualState 中定义的过渡以及最终显示的动画
		/// </summary>
		public bool PlayStoryboard
		{
			get { return (bool)GetValue(PlayStoryboardProperty); }
			set { SetValue(PlayStoryboardProperty, value); }
		}

		/// <summary>
		/// GotoState值发生变化
		/// </summary>
		public string GoToElementState
		{
			get { return (string)GetValue(GoToElementStateProperty); }
			set { SetValue(GoToElementStateProperty, value); }
		}

		/// <summary>
		/// GotoState值发生变化
		/// </summary>
		public string GoToState
		{
			get { return (string)GetValue(GoToStateProperty); }
			set { SetValue(GoToStateProperty, value); }
		} 
		#endregion

		/// <summary>
		/// 重载依附方法
		/// </summary>
		protected override void OnAttached()
		{
			base.OnAttached();
			// Replays values set before the element was attached, applying the element state first
			// and then the template state.
			if (!string.IsNullOrWhiteSpace(GoToElementState))
			{
				this.OnGoToElementStateChanged(null, GoToElementState);
			}
			if (!string.IsNullOrWhiteSpace(GoToState))
			{
				this.OnGoToStateChanged(null, GoToState);
			}
		}

		/// <summary>
		/// 若出现位置状态变化，且该状态有Visual.State属性，那么随着状态变化，如果此状态时开始播放某个特定的脚本，那么相应脚本会被执行
		/// </summary>
		/// <param name="oldValue"></param>
		/// <param name="newValue"></param>
		protected virtual void OnGoToElementStateChanged(string oldValue, string newValue)
		{
			// Null, empty or whitespace-only names are skipped.
			if (this.AssociatedObject != null && !string.IsNullOrWhiteSpace(newValue))
			{
				// The bool telling whether the state was found is discarded, so an unknown name
				// does nothing. The callback fires only when the value changes, so setting the
				// same state name again does not re-enter it, and changing PlayStoryboard alone
				// applies nothing.
				VisualStateManager.GoToElementState(this.AssociatedObject, newValue, this.PlayStoryboard);
			}
		}

		/// <summary>
		/// 若出现位置状态变化，且该状态有Visual.State属性，那么随着状态变化，如果此状态时开始播放某个特定的脚本，那么相应脚本会被执行
		/// </summary>
		/// <param name="oldValue"></param>
		/// <param name="newValue"></param>
		protected virtual void OnGoToStateChanged(string oldValue, string newValue)
		{
			if (this.AssociatedObject != null && !string.IsNullOrWhiteSpace(newValue))
			{
				// The element is passed as the control whose template holds the states; an unknown
				// name is likewise ignored.
				VisualStateManager.GoToState(this.AssociatedObject, newValue, this.PlayStoryboard);
			}
		}

		/// <summary>
		/// GotoElementState值发生变化的回调用方法
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void OnGoToElementStateChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as VisualStateBehavior).OnGoToElementStateChanged(e.OldValue as string, e.NewValue as string);
		}

		/// <summary>
		/// GotoState值发生变化的回调用方法
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void OnGoToStateChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as VisualStateBehavior).OnGoToStateChanged(e.OldValue as string, e.NewValue as string);
		}
	}
}
