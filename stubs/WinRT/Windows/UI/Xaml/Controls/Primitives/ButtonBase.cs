// Part of the stand-in for the Windows Runtime.
using System;
using System.Windows.Input;
using Windows.UI.Core;

namespace Windows.UI.Xaml.Controls.Primitives
{
	/// <summary>A clickable control: a tap raises Click and runs Command with CommandParameter.</summary>
	public class ButtonBase : ContentControl
	{
		internal ButtonBase()
		{
		}

		public static DependencyProperty CommandProperty { get; } = DependencyProperty.Register("Command", typeof(ICommand), typeof(ButtonBase), new PropertyMetadata(null, OnCommandChanged));
		public static DependencyProperty CommandParameterProperty { get; } = DependencyProperty.Register("CommandParameter", typeof(object), typeof(ButtonBase), new PropertyMetadata(null, OnCommandParameterChanged));
		public static DependencyProperty ClickModeProperty { get; } = DependencyProperty.Register("ClickMode", typeof(ClickMode), typeof(ButtonBase), new PropertyMetadata(ClickMode.Release));

		public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
		public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
		public ClickMode ClickMode { get => (ClickMode)GetValue(ClickModeProperty); set => SetValue(ClickModeProperty, value); }

		public event RoutedEventHandler Click;

		/// <summary>What a tap does: Click, then the command when it can execute.</summary>
		internal virtual void OnClick()
		{
			Click?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
			var command = Command;
			if (command != null && command.CanExecute(CommandParameter)) command.Execute(CommandParameter);
		}

		internal override void OnRoutedEvent(RoutedEvent routedEvent, RoutedEventArgs args)
		{
			base.OnRoutedEvent(routedEvent, args);
			// A tap clicks whatever ClickMode holds, unlike the real ButtonBase, which raises
			// Click on pointer press, release or hover as ClickMode chooses.
			if (routedEvent == TappedEvent && IsEnabled && !args.HandledCore)
			{
				args.HandledCore = true;
				OnClick();
			}
		}

		private void UpdateCanExecute()
		{
			var command = Command;
			if (command != null) IsEnabled = command.CanExecute(CommandParameter);
		}

		private void OnCanExecuteChanged(object sender, EventArgs e)
		{
			if (Dispatcher.HasThreadAccess) UpdateCanExecute();
			else Dispatcher.Post(CoreDispatcherPriority.Normal, UpdateCanExecute);
		}

		private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var button = (ButtonBase)d;
			if (e.OldValue is ICommand old) old.CanExecuteChanged -= button.OnCanExecuteChanged;
			if (e.NewValue is ICommand command) command.CanExecuteChanged += button.OnCanExecuteChanged;
			button.UpdateCanExecute();
		}

		private static void OnCommandParameterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((ButtonBase)d).UpdateCanExecute();
	}
}
