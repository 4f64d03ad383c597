/*
 * Keeps a TextBox's Text and the bindable Value in step, and runs commands on text edits and on
 * the Enter key. Attaching copies Value into the box and subscribes to KeyDown and TextChanged.
 * Later Value changes arrive through the static property callback and overwrite Text, while user
 * edits write Text back into Value before Command runs. The echo between the two sides stops
 * because each side is set to a string it already holds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Black.Minecraft.Editor.Behaviors
{
	public class TextChangedBehavior : Behavior<TextBox>
	{
		#region 注册依赖属性区域

		/// <summary>
		/// 绑定目标命令
		/// </summary>
		public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(TextChangedBehavior));

		/// <summary>
		/// 绑定参数
		/// </summary>
		public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(TextChangedBehavior));

		/// <summary>
		/// 回车命令
		/// </summary>
		public static readonly DependencyProperty EnterKeyDownCommandProperty = DependencyProperty.Register("EnterKeyDownCommand", typeof(ICommand), typeof(TextChangedBehavior));

		/// <summary>
		/// 回车命令参数
		/// </summary>
		public static readonly DependencyProperty EnterKeyDownCommandParameterProperty = DependencyProperty.Register("EnterKeyDownCommandParameter", typeof(object), typeof(TextChangedBehavior));

		/// <summary>
		/// 绑定文本内容值
		/// </summary>
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(TextChangedBehavior), new PropertyMetadata(string.Empty, OnValueChanged));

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
		/// 回车命令事件
		/// </summary>
		public ICommand EnterKeyDownCommand
		{
			get { return (ICommand)GetValue(EnterKeyDownCommandProperty); }
			set { SetValue(EnterKeyDownCommandProperty, value); }
		}

		/// <summary>
		/// 回车命令参数
		/// </summary>
		public object EnterKeyDownCommandParameter
		{
			get { return GetValue(EnterKeyDownCommandParameterProperty); }
			set{ SetValue(EnterKeyDownCommandParameterProperty, value); }
		}

		/// <summary>
		/// 绑定文本内容值
		/// </summary>
		public string Value
		{
			get { return (string) GetValue(ValueProperty); }
			set { SetValue(ValueProperty, value); }
		}		

		#endregion

		protected override void OnAttached()
		{
			// Value defaults to an empty string, not null. Without a binding or an explicit Value,
			// any Text already in the box is replaced by an empty string on attach.
			if (Value != null)
			{
				AssociatedObject.Text = Value;
			}
			AssociatedObject.KeyDown += OnKeyDown;
			AssociatedObject.TextChanged += OnTextChanged;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.KeyDown -= OnKeyDown;
			AssociatedObject.TextChanged -= OnTextChanged;
		}

		protected virtual void OnValueChanged(string oldValue, string newValue)
		{
			// A null new value leaves the current text as it is, and so does a change while no
			// TextBox is attached; OnAttached copies Value into the box.
			if (newValue != null && AssociatedObject != null)
			{
				AssociatedObject.Text = newValue;
			}
		}

		/// <summary>
		/// 当键盘按下时
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			// Key.Return and Key.Enter are the same key value. The command runs with no CanExecute
			// check and gets the KeyEventArgs when EnterKeyDownCommandParameter is null.
			if (e.Key == Key.Return && EnterKeyDownCommand != null)
			{
				EnterKeyDownCommand.Execute(EnterKeyDownCommandParameter == null ? e : EnterKeyDownCommandParameter);
			}
		}

		/// <summary>
		/// 当文本改变时
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTextChanged(object sender, TextChangedEventArgs e)
		{
			// Value is updated first, so a binding on Value already carries the new text when
			// Command runs. There is again no CanExecute check, and TextChangedEventArgs is passed
			// when CommandParameter is null.
			Value = AssociatedObject.Text;
			if (Command != null)
			{
				Command.Execute(CommandParameter == null ? e : CommandParameter);
			}
		}

		private static void OnValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as TextChangedBehavior).OnValueChanged(e.OldValue as string, e.NewValue as string);
		}
	}
}
