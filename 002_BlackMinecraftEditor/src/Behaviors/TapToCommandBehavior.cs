/*
 * Turns a short mouse click, or a short and nearly stationary touch, on the attached element into
 * one command execution. A press storyboard plays on down and a release storyboard on up. The
 * constructor fixes the tap limits from application settings. The down handlers stamp the time,
 * plus the start point for touch. The up handlers measure elapsed time, plus travelled distance
 * for touch, before calling ExecuteCommand. _isTouching is set from touch down until touch up or
 * leave and makes the mouse handlers do nothing, so mouse events during a touch neither animate
 * nor fire the command.
 */
using System;
using System.Configuration;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media.Animation;

namespace Black.Minecraft.Editor.Behaviors
{
	public class TapToCommandBehavior : Behavior<UIElement>
	{
		#region 注册依赖属性区域

		/// <summary>
		/// 绑定目标命令
		/// </summary>
		public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(TapToCommandBehavior));

		/// <summary>
		/// 绑定参数
		/// </summary>
		public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(TapToCommandBehavior));

		/// <summary>
		/// 传递TouchEventArgs
		/// </summary>
		public static readonly DependencyProperty PassTouchArgsProperty = DependencyProperty.Register("PassTouchArgs", typeof(bool), typeof(TapToCommandBehavior), new PropertyMetadata(false));

		/// <summary>
		/// 当触摸状态出发时的动画
		/// </summary>
		public static readonly DependencyProperty TouchDownStoryboardProperty = DependencyProperty.Register("TouchDownStoryboard", typeof(Storyboard), typeof(TapToCommandBehavior));

		/// <summary>
		/// 当触摸状态恢复时的动画
		/// </summary>
		public static readonly DependencyProperty TouchUpStoryboardProperty = DependencyProperty.Register("TouchUpStoryboard", typeof(Storyboard), typeof(TapToCommandBehavior));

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
		/// 传递TouchEventArgs
		/// </summary>
		public bool PassTouchArgs
		{
			get { return (bool)GetValue(PassTouchArgsProperty); }
			set { SetValue(PassTouchArgsProperty, value); }
		}

		/// <summary>
		/// 当触摸状态出发时的动画
		/// </summary>
		public Storyboard TouchDownStoryboard
		{
			get { return (Storyboard)GetValue(TouchDownStoryboardProperty); }
			set { SetValue(TouchDownStoryboardProperty, value); }
		}

		/// <summary>
		/// 当触摸状态恢复时的动画
		/// </summary>
		public Storyboard TouchUpStoryboard
		{
			get { return (Storyboard)GetValue(TouchUpStoryboardProperty); }
			set { SetValue(TouchUpStoryboardProperty, value); }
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
		/// 手指是否处于触摸状态
		/// </summary>
		private bool _isTouching;

		/// <summary>
		/// 构造一个新的TapToCommand行为实例
		/// </summary>
		public TapToCommandBehavior()
		{
			var tapMaxLength = ConfigurationManager.AppSettings["TapMaxLength"];
			// The default limit is 15 units between touch down and touch up, measured in
			// main-window coordinates.
			_maxLength = 15;
			if (!string.IsNullOrEmpty(tapMaxLength))
			{
				// TryParse writes 0 into the field on failure, so a setting that is present but
				// unparseable gives a limit of 0 rather than the default 15.
				Double.TryParse(tapMaxLength, out _maxLength);
			}

			var tapMaxDuration = ConfigurationManager.AppSettings["TapMaxDuration"];
			_maxDuration = 200;
			if (!string.IsNullOrEmpty(tapMaxDuration))
			{
				// The time limit is parsed the same way, in milliseconds, with a default of 200.
				// An unparseable value yields 0, which rejects practically every tap because
				// elapsed time is not below 0.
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
		private void ExecuteCommand(object parameter)
		{
			// With PassTouchArgs, the release event's args go to both CanExecute and Execute;
			// these are MouseButtonEventArgs or TouchEventArgs. Otherwise CommandParameter goes to
			// both.
			bool canExecute = Command != null && (PassTouchArgs ? Command.CanExecute(parameter) : Command.CanExecute(CommandParameter));
			if (Command != null)
			{
				if (canExecute)
				{
					if (PassTouchArgs)
					{
						Command.Execute(parameter);
					}
					else
					{
						Command.Execute(CommandParameter);
					}
				}
			}
		}

		/// <summary>
		/// 当鼠标按下时做的动作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			// Any mouse button counts, since the button is not checked.
			if (!_isTouching)
			{
				_mouseDownTime = DateTime.Now;
				if (TouchDownStoryboard != null)
				{
					TouchDownStoryboard.Begin();
				}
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
				if (TouchUpStoryboard != null)
				{
					TouchUpStoryboard.Begin();
				}
				// If no mouse down was recorded, _mouseDownTime is still DateTime.MinValue, so the
				// elapsed time is huge and the command is skipped.
				var duration = DateTime.Now.Subtract(_mouseDownTime);
				var elapsedMilliseconds = duration.TotalMilliseconds;
				// The test is strictly below the limit: with the default 200, a 150 ms click fires
				// and a 200 ms click does not.
				if (elapsedMilliseconds < _maxDuration)
				{
					ExecuteCommand(e);
				}
			}
		}

		/// <summary>
		/// 当手指按下时做的动作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTouchDown(object sender, TouchEventArgs e)
		{
			// Both the start and end points are taken relative to the application's main window,
			// so the distance check uses that window's units.
			_startTouch = e.GetTouchPoint(Application.Current.MainWindow);
			_touchDownTime = DateTime.Now;
			_isTouching = true;
			if (TouchDownStoryboard != null)
			{
				TouchDownStoryboard.Begin();
			}
		}

		/// <summary>
		/// 当手指从屏幕上划出(不点击)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTouchLeave(object sender, TouchEventArgs e)
		{
			// Leaving resets the down time to DateTime.MinValue, so a later touch up without a new
			// touch down fails the duration check.
			_isTouching = false;
			_touchDownTime = DateTime.MinValue;
			if (TouchUpStoryboard != null)
			{
				TouchUpStoryboard.Begin();
			}
		}

		/// <summary>
		/// 当手指抬起时做的动作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTouchUp(object sender, TouchEventArgs e)
		{
			if (TouchUpStoryboard != null)
			{
				TouchUpStoryboard.Begin();
			}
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
			// Example: down at (100,100) and up at (109,112) gives a vector of length 15. That
			// passes the default limit because this check is inclusive; unlike the mouse path,
			// both limits here use <=.
			var diff = startPoint - endPoint;
			if (elapsedMilliseconds <= _maxDuration && diff.Length <= _maxLength)
			{
				ExecuteCommand(e);
			}
			_isTouching = false;
		}

		/// <summary>
		/// 绑定命令事件
		/// </summary>
		private void BindToTap()
		{
			// Manipulation is enabled on the element and stays enabled after detaching.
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
