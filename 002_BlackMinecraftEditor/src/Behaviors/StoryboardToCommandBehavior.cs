/*
 * Runs a bound command each time a named Storyboard resource finishes playing. OnAttached resolves
 * the storyboard by the StoryboardName key from the element's resources and subscribes to its
 * Completed event. OnDetaching resolves the same key again and unsubscribes. The behavior never
 * starts the storyboard itself, and StoryboardName is read only at those two moments.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media.Animation;

namespace Black.Minecraft.Editor.Behaviors
{
	public class StoryboardToCommandBehavior : Behavior<FrameworkElement>
	{
		#region 注册依赖属性区域

		/// <summary>
		/// 绑定目标命令
		/// </summary>
		public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(StoryboardToCommandBehavior), new UIPropertyMetadata(null));

		/// <summary>
		/// 绑定参数
		/// </summary>
		public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(StoryboardToCommandBehavior));

		/// <summary>
		/// 绑定事件
		/// </summary>
		public static readonly DependencyProperty StoryboardNameProperty = DependencyProperty.Register("StoryboardName", typeof(string), typeof(StoryboardToCommandBehavior), new UIPropertyMetadata(null));

		#endregion

		#region CLR属性

		/// <summary>
		/// 绑定目标命令
		/// </summary>
		public ICommand Command
		{
			get { return (ICommand)GetValue(CommandProperty); }
			set { SetValue(CommandProperty, value); }
		}

		/// <summary>
		/// 绑定参数
		/// </summary>
		public object CommandParameter
		{
			get { return GetValue(CommandParameterProperty); }
			set { SetValue(CommandParameterProperty, value); }
		}

		/// <summary>
		/// Storyboard名称
		/// </summary>
		public string StoryboardName
		{
			get { return (string)GetValue(StoryboardNameProperty); }
			set { SetValue(StoryboardNameProperty, value); }
		} 

		#endregion

		#region 重载方法

		protected override void OnAttached()
		{
			// FindResource searches the element and its ancestors and throws when the key is not
			// found, so the key must exist. The as-cast only skips a resource of another type.
			var storyboard = AssociatedObject.FindResource(StoryboardName) as Storyboard;
			if (storyboard != null)
			{
				storyboard.Completed += StoryboardCompleted;
			}
		}

		protected override void OnDetaching()
		{
			var storyboard = AssociatedObject.FindResource(StoryboardName) as Storyboard;
			if (storyboard != null)
			{
				storyboard.Completed -= StoryboardCompleted;
			}
		}

		#endregion

		/// <summary>
		/// 处理事件的统一回调
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void StoryboardCompleted(object sender, EventArgs e)
		{
			// The command receives CommandParameter, never the completion args, and a false
			// CanExecute skips that run.
			if (Command != null && Command.CanExecute(CommandParameter))
			{
				Command.Execute(CommandParameter);
			}
		}
	}
}
