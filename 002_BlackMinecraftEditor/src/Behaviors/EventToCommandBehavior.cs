/*
 * Forwards one named event of the attached element to a bound command. On attach, BindToEvent
 * looks the event up by name on the element's runtime type, builds a delegate of that event's own
 * handler type aimed at the private EventCallback, and subscribes it. On detach, UnbindToEvent
 * builds an equal delegate and removes it. Event has no change callback and is read only at attach
 * and detach, so it must be set before the behavior is attached. EventCallback optionally marks
 * the event handled, then asks CanExecute before running the command.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Black.Minecraft.Editor.Behaviors
{
  public class EventToCommandBehavior : Behavior<UIElement>
  {
		#region 注册依赖属性区域

		/// <summary>
		/// 绑定目标命令
		/// </summary>
		public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(EventToCommandBehavior));

		/// <summary>
		/// 绑定参数
		/// </summary>
		public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(EventToCommandBehavior));

		/// <summary>
		/// 绑定事件
		/// </summary>
		public static readonly DependencyProperty EventProperty = DependencyProperty.Register("Event", typeof(string), typeof(EventToCommandBehavior));

		/// <summary>
		/// 是否自动处理，设置RoutedEventArgs的Handle为true
		/// </summary>
		public static readonly DependencyProperty AutoHandleProperty = DependencyProperty.Register("AutoHandle", typeof(bool), typeof(EventToCommandBehavior), new PropertyMetadata(false));

		/// <summary>
		/// 将EventArgs作为命令的默认参数
		/// </summary>
		public static readonly DependencyProperty ThrowEventParamProperty = DependencyProperty.Register("ThrowEventParam", typeof(bool), typeof(EventToCommandBehavior), new PropertyMetadata(true));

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
		/// 绑定事件
		/// </summary>
		public string Event
		{
			get { return (string)GetValue(EventProperty); }
			set { SetValue(EventProperty, value); }
		}

		/// <summary>
		/// 是否自动处理，设置RoutedEventArgs的Handle为true
		/// </summary>
		public bool AutoHandle
		{
			get { return (bool)GetValue(AutoHandleProperty); }
			set { SetValue(AutoHandleProperty, value); }
		}

		/// <summary>
		/// 将EventArgs作为命令的默认参数
		/// </summary>
		public bool ThrowEventParam
		{
			get { return (bool)GetValue(ThrowEventParamProperty); }
			set { SetValue(ThrowEventParamProperty, value); }
		}

		#endregion

		#region 重载方法

		/// <summary>
		/// 重载依附方法
		/// </summary>
		protected override void OnAttached()
		{
			base.OnAttached();
			if (AssociatedObject != null && !string.IsNullOrEmpty(Event))
			{
				BindToEvent();
			}
		}

		/// <summary>
		/// 重载卸载方法
		/// </summary>
		protected override void OnDetaching()
		{
			base.OnDetaching();
			if (AssociatedObject != null && !string.IsNullOrEmpty(Event))
			{
				UnbindToEvent();
			}
		}

		#endregion

		/// <summary>
		/// 为关联对象绑定外部事件
		/// </summary>
		private void BindToEvent()
		{
			var associatedType = AssociatedObject.GetType();
			// GetEvent matches only public events, by exact case-sensitive name; an unknown name
			// returns null and the behavior silently does nothing.
			var eventInfo = associatedType.GetEvent(Event);
			if (eventInfo == null)
			{
				return;
			}
			var methodInfo = this.GetType().GetMethod("EventCallback", BindingFlags.Instance | BindingFlags.NonPublic);
			// The handler type must accept a method shaped (object, RoutedEventArgs). Routed event
			// handlers whose args derive from RoutedEventArgs satisfy this. For events with other
			// argument types, CreateDelegate throws here.
			var eventHandler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, methodInfo);
			eventInfo.AddEventHandler(AssociatedObject, eventHandler);
		}

		/// <summary>
		/// 处理事件的统一回调
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void EventCallback(object sender, RoutedEventArgs e)
		{
			if (this.AutoHandle)
			{
				// Handled is set before the command checks, so the event is marked handled even
				// when Command is null or cannot execute.
				e.Handled = true;
			}
			// CanExecute always receives CommandParameter, even in the branch that executes with
			// the event args. With the defaults and no parameter, CanExecute(null) is asked and
			// then Execute(e) is called.
			if (Command != null && Command.CanExecute(CommandParameter))
			{
				if (CommandParameter == null && ThrowEventParam)
				{
					Command.Execute(e);
				}
				else
				{
					Command.Execute(CommandParameter);
				}
			}
		}

		/// <summary>
		/// 取消关联对象绑定
		/// </summary>
		private void UnbindToEvent()
		{
			var associatedType = AssociatedObject.GetType();
			var eventInfo = associatedType.GetEvent(Event);
			if (eventInfo == null)
			{
				return;
			}
			var methodInfo = GetType().GetMethod("EventCallback", BindingFlags.Instance | BindingFlags.NonPublic);
			// A new delegate on the same instance and method compares equal to the one added,
			// which lets RemoveEventHandler find it. Event must still name the same event as at
			// attach.
			var eventHandler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, methodInfo);
			eventInfo.RemoveEventHandler(AssociatedObject, eventHandler);
		}
  }
}
