/*
 * Turns each short mouse click, or short and nearly stationary touch, on the attached element into
 * one flip of an on/off state held in _isOn. ToggleOnStoryboard plays when switching on and
 * ToggleOffStoryboard when switching off, and ParallelMode decides when the bound command runs.
 * Tap detection follows TapToCommandBehavior's rules: limits from the TapMaxLength and
 * TapMaxDuration settings (defaults 15 and 200), _isTouching muting the mouse handlers during a
 * touch, and a distance check only for touch. Nothing plays on press; all work happens in
 * ExecuteCommand after release.
 */
using System;
using System.Configuration;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media.Animation;

namespace Black.Minecraft.Editor.Behaviors
{
	public class ToggleTapToCommandBehavior : Behavior<UIElement>
	{
		#region 注册依赖属性区域

		/// <summary>
		/// 绑定目标命令
		/// </summary>
		public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(ToggleTapToCommandBehavior));

		/// <summary>
		/// 绑定参数
		/// </summary>
		public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(ToggleTapToCommandBehavior));

		/// <summary>
		/// 同步模式
		/// </summary>
		public static readonly DependencyProperty ParallelModeProperty = DependencyProperty.Register("ParallelMode", typeof(bool), typeof(ToggleTapToCommandBehavior), new PropertyMetadata(false));

		/// <summary>
		/// 开启状态的动画
		/// </summary>
		public static readonly DependencyProperty ToggleOnStoryboardProperty = DependencyProperty.Register("ToggleOnStoryboard", typeof(Storyboard), typeof(ToggleTapToCommandBehavior));

		/// <summary>
		/// 关闭状态的动画
		/// </summary>
		public static readonly DependencyProperty ToggleOffStoryboardProperty = DependencyProperty.Register("ToggleOffStoryboard", typeof(Storyboard), typeof(ToggleTapToCommandBehavior));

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
		/// 同步模式
		/// </summary>
		public bool ParallelMode
		{
			get { return (bool)GetValue(ParallelModeProperty); }
			set { SetValue(ParallelModeProperty, value); }
		}

		/// <summary>
		/// 开启状态的动画
		/// </summary>
		public Storyboard ToggleOnStoryboard
		{
			get { return (Storyboard)GetValue(ToggleOnStoryboardProperty); }
			set { SetValue(ToggleOnStoryboardProperty, value); }
		}

		/// <summary>
		/// 关闭状态的动画
		/// </summary>
		public Storyboard ToggleOffStoryboard
		{
			get { return (Storyboard)GetValue(ToggleOffStoryboardProperty); }
			set { SetValue(ToggleOffStoryboardProperty, value); }
		}

		#endregion

		/// <summary>
		/// TAP最大长度
		/// </summary>
		private readonly double _maxLength;

		/// <summary>
		/// TAP最大时长
		/// </summary>
		private readonly double _maxDuration;

		/// <summary>
		/// 手指开始按下时的触摸点
		/// </summary>
		private TouchPoint _startTouch;

		/// <summary>
		/// 鼠标按下的时间
		/// </summary>
		private DateTime _mouseDownTime = DateTime.MinValue;

		/// <summary>
		/// 手指按下的时间
		/// </summary>
		private DateTime _touchDownTime = DateTime.MinValue;

		/// <summary>
		/// 当前状态(开启/关闭)
		/// </summary>
		private bool _isOn;

		/// <summary>
		/// 手指是否处于触摸状态
		/// </summary>
		private bool _isTouching;

		/// <summary>
		/// 构造一个新的ToggleTapToCommand行为实例
		/// </summary>
		public ToggleTapToCommandBehavior()
		{
			var tapMaxLength = ConfigurationManager.AppSettings["TapMaxLength"];
			_maxLength = 15;
			if (!string.IsNullOrEmpty(tapMaxLength))
			{
				// An unparseable value makes TryParse store 0, replacing the default 15.
				Double.TryParse(tapMaxLength, out _maxLength);
			}

			var tapMaxDuration = ConfigurationManager.AppSettings["TapMaxDuration"];
			_maxDuration = 200;
			if (!string.IsNullOrEmpty(tapMaxDuration))
			{
				// The duration limit in milliseconds is parsed the same way. An unparseable value
				// gives 0, which in practice turns off tapping.
				Double.TryParse(tapMaxDuration, out _maxDuration);
			}
		}

		#region 重载方法

		/// <summary>
		/// 重载依附方法
		/// </summary>
		protected override void OnAttached()
		{
			base.OnAttached();
			if (AssociatedObject != null)
			{
				BindToTap();
			}
		}

		/// <summary>
		/// 重载卸载方法
		/// </summary>
		protected override void OnDetaching()
		{
			base.OnDetaching();
			if (AssociatedObject != null)
			{
				UnbindFromTap();
			}
		}

		#endregion

		/// <summary>
		/// 执行回调方法
		/// </summary>
		private void ExecuteCommand()
		{
			// When there is no command, canExecute stays true, so the toggle and its animations still
			// run; the condition below reduces to canExecute.
			var canExecute = true;
			if (Command != null)
			{
				canExecute = Command.CanExecute(CommandParameter);
			}
			if ((Command != null && canExecute != false) || Command == null)
			{
				// When switching on outside ParallelMode, the command is deferred until the on
				// storyboard completes. At that point OnToggleOnStoryboardCompleted asks
				// CanExecute again.
				if (!_isOn && ToggleOnStoryboard != null)
				{
					if (!ParallelMode)
					{
						// A switch-on while the storyboard still runs keeps one subscription.
						ToggleOnStoryboard.Completed -= OnToggleOnStoryboardCompleted;
						ToggleOnStoryboard.Completed += OnToggleOnStoryboardCompleted;
					}
					ToggleOnStoryboard.Begin();
				}
				if (_isOn && ToggleOffStoryboard != null)
				{
					ToggleOffStoryboard.Begin();
				}
				if (Command != null)
				{
					if (canExecute)
					{
						// With _isOn still holding the old state, switching off runs the command
						// now. Switching on runs it now in ParallelMode or when there is no on
						// storyboard to wait for. The same CommandParameter is used every time, so
						// the command is not told the direction.
						if (_isOn || ParallelMode || ToggleOnStoryboard == null)
						{
							Command.Execute(CommandParameter);
						}
					}
				}
				// The flip happens only when CanExecute allowed the tap; a refused tap leaves both
				// the state and the animations untouched.
				_isOn = !_isOn;
			}
		}

		/// <summary>
		/// 当鼠标按下时做的动作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			// Unlike TapToCommandBehavior, no press animation plays here; only the time is
			// stamped, and any mouse button counts.
			if (!_isTouching)
			{
				_mouseDownTime = DateTime.Now;
			}
		}

		/// <summary>
		/// 当鼠标释放时做的动作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnMouseUp(object sender, MouseButtonEventArgs e)
		{
			if (!_isTouching)
			{
				var duration = DateTime.Now.Subtract(_mouseDownTime);
				var elapsedMilliseconds = duration.TotalMilliseconds;
				// The limit is inclusive: with the default 200, a 200 ms click still toggles.
				if (elapsedMilliseconds <= _maxDuration)
				{
					ExecuteCommand();
				}
			}
		}

		/// <summary>
		/// 当开启动画播放完成时
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnToggleOnStoryboardCompleted(object sender, EventArgs e)
		{
			// The handler removes itself, so each switch-on subscribes once and fires once. The
			// command runs only if CanExecute still holds when the animation ends.
			ToggleOnStoryboard.Completed -= OnToggleOnStoryboardCompleted;
			if (Command != null && Command.CanExecute(CommandParameter))
			{
				Command.Execute(CommandParameter);
			}
		}

		/// <summary>
		/// 当手指按下时做的动作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTouchDown(object sender, TouchEventArgs e)
		{
			// This point is taken relative to the main window, as is the release point, so
			// distance is measured in that window's units.
			_startTouch = e.GetTouchPoint(Application.Current.MainWindow);
			_touchDownTime = DateTime.Now;
			_isTouching = true;
		}

		/// <summary>
		/// 当手指从屏幕上划出(不点击)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTouchLeave(object sender, TouchEventArgs e)
		{
			_isTouching = false;
			// Resetting to DateTime.MinValue makes a touch up without a new touch down fail the
			// duration check.
			_touchDownTime = DateTime.MinValue;
		}

		/// <summary>
		/// 当手指抬起时做的动作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTouchUp(object sender, TouchEventArgs e)
		{
			// A finger that went down outside the element and slid onto it has no start point.
			if (_startTouch == null)
			{
				return;
			}
			var duration = DateTime.Now.Subtract(_touchDownTime);
			var elapsedMilliseconds = duration.TotalMilliseconds;
			var endTouch = e.GetTouchPoint(Application.Current.MainWindow);
			Point startPoint = new Point(_startTouch.Position.X, _startTouch.Position.Y);
			Point endPoint = new Point(endTouch.Position.X, endTouch.Position.Y);
			// Example: a 10-by-10 move has length about 14.1, under the default 15, so it still
			// toggles if it lasted at most 200 ms.
			var diff = startPoint - endPoint;
			if (elapsedMilliseconds <= _maxDuration && diff.Length <= _maxLength)
			{
				ExecuteCommand();
			}
			_isTouching = false;
		}

		/// <summary>
		/// 绑定命令事件
		/// </summary>
		private void BindToTap()
		{
			// Manipulation is enabled on attach and stays enabled after detaching.
			AssociatedObject.IsManipulationEnabled = true;
			AssociatedObject.TouchDown += OnTouchDown;
			AssociatedObject.TouchUp += OnTouchUp;
			AssociatedObject.TouchLeave += OnTouchLeave;
			AssociatedObject.MouseDown += OnMouseDown;
			AssociatedObject.MouseUp += OnMouseUp;
		}

		/// <summary>
		/// 取消命令事件绑定
		/// </summary>
		private void UnbindFromTap()
		{
			AssociatedObject.TouchDown -= OnTouchDown;
			AssociatedObject.TouchUp -= OnTouchUp;
			AssociatedObject.TouchLeave -= OnTouchLeave;
			AssociatedObject.MouseDown -= OnMouseDown;
			AssociatedObject.MouseUp -= OnMouseUp;
		}
	}
}
