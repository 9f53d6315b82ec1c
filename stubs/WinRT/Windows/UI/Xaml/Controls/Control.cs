// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>
	/// A templated element: its template is built when it enters the window's tree (or on ApplyTemplate),
	/// then OnApplyTemplate runs; GetTemplateChild finds the named parts of what the template built.
	/// </summary>
	public class Control : FrameworkElement
	{
		private bool _templateApplied;
		private UIElement _templateRoot;

		protected Control()
		{
		}

		/// <summary>
		/// In this stub, IsEnabled is only the control's own value; in the Windows Runtime, a
		/// disabled parent control also disables the controls inside it.
		/// </summary>
		public static DependencyProperty IsEnabledProperty { get; } = DependencyProperty.Register("IsEnabled", typeof(bool), typeof(Control), new PropertyMetadata(true, OnIsEnabledChanged));
		public static DependencyProperty TemplateProperty { get; } = DependencyProperty.Register("Template", typeof(ControlTemplate), typeof(Control), new PropertyMetadata(null, OnTemplateChanged));
		public static DependencyProperty BackgroundProperty { get; } = DependencyProperty.Register("Background", typeof(Brush), typeof(Control), new PropertyMetadata(null));
		public static DependencyProperty ForegroundProperty { get; } = DependencyProperty.Register("Foreground", typeof(Brush), typeof(Control), new PropertyMetadata(null));
		public static DependencyProperty BorderBrushProperty { get; } = DependencyProperty.Register("BorderBrush", typeof(Brush), typeof(Control), new PropertyMetadata(null));
		public static DependencyProperty BorderThicknessProperty { get; } = DependencyProperty.Register("BorderThickness", typeof(Thickness), typeof(Control), new PropertyMetadata(new Thickness()));
		public static DependencyProperty PaddingProperty { get; } = DependencyProperty.Register("Padding", typeof(Thickness), typeof(Control), new PropertyMetadata(new Thickness()));
		public static DependencyProperty FontSizeProperty { get; } = DependencyProperty.Register("FontSize", typeof(double), typeof(Control), new PropertyMetadata(15.0));
		public static DependencyProperty FontFamilyProperty { get; } = DependencyProperty.Register("FontFamily", typeof(FontFamily), typeof(Control), new PropertyMetadata(null));
		public static DependencyProperty HorizontalContentAlignmentProperty { get; } = DependencyProperty.Register("HorizontalContentAlignment", typeof(HorizontalAlignment), typeof(Control), new PropertyMetadata(HorizontalAlignment.Stretch));
		public static DependencyProperty VerticalContentAlignmentProperty { get; } = DependencyProperty.Register("VerticalContentAlignment", typeof(VerticalAlignment), typeof(Control), new PropertyMetadata(VerticalAlignment.Stretch));
		public static DependencyProperty IsTabStopProperty { get; } = DependencyProperty.Register("IsTabStop", typeof(bool), typeof(Control), new PropertyMetadata(true));
		public static DependencyProperty TabIndexProperty { get; } = DependencyProperty.Register("TabIndex", typeof(int), typeof(Control), new PropertyMetadata(int.MaxValue));
		public static DependencyProperty DefaultStyleKeyProperty { get; } = DependencyProperty.Register("DefaultStyleKey", typeof(object), typeof(Control), new PropertyMetadata(null));
		public static DependencyProperty FocusStateProperty { get; } = DependencyProperty.Register("FocusState", typeof(FocusState), typeof(Control), new PropertyMetadata(FocusState.Unfocused));

		public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }
		public ControlTemplate Template { get => (ControlTemplate)GetValue(TemplateProperty); set => SetValue(TemplateProperty, value); }
		public Brush Background { get => (Brush)GetValue(BackgroundProperty); set => SetValue(BackgroundProperty, value); }
		public Brush Foreground { get => (Brush)GetValue(ForegroundProperty); set => SetValue(ForegroundProperty, value); }
		public Brush BorderBrush { get => (Brush)GetValue(BorderBrushProperty); set => SetValue(BorderBrushProperty, value); }
		public Thickness BorderThickness { get => (Thickness)GetValue(BorderThicknessProperty); set => SetValue(BorderThicknessProperty, value); }
		public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
		public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
		public FontFamily FontFamily { get => (FontFamily)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }
		public HorizontalAlignment HorizontalContentAlignment { get => (HorizontalAlignment)GetValue(HorizontalContentAlignmentProperty); set => SetValue(HorizontalContentAlignmentProperty, value); }
		public VerticalAlignment VerticalContentAlignment { get => (VerticalAlignment)GetValue(VerticalContentAlignmentProperty); set => SetValue(VerticalContentAlignmentProperty, value); }
		public bool IsTabStop { get => (bool)GetValue(IsTabStopProperty); set => SetValue(IsTabStopProperty, value); }
		public int TabIndex { get => (int)GetValue(TabIndexProperty); set => SetValue(TabIndexProperty, value); }
		public FocusState FocusState { get => (FocusState)GetValue(FocusStateProperty); private set => SetValue(FocusStateProperty, value); }

		/// <summary>The key the control's default style is found under (its own type, as a rule).</summary>
		protected object DefaultStyleKey { get => GetValue(DefaultStyleKeyProperty); set => SetValue(DefaultStyleKeyProperty, value); }

		public event DependencyPropertyChangedEventHandler IsEnabledChanged;

		/// <summary>Builds the template if that was not done yet; true when it was built now.</summary>
		public bool ApplyTemplate() => ApplyTemplateCore();

		internal override bool ApplyTemplateCore()
		{
			if (_templateApplied) return false;
			_templateApplied = true;
			ApplyDefaultStyle();
			var root = Template?.CreateContent(this);
			if (root != null)
			{
				_templateRoot = root;
				AttachChild(root);
			}
			CallOnApplyTemplate();
			OnTemplateApplied();
			return true;
		}

		/// <summary>Lets ContentControl (and others) present their content once the template is built.</summary>
		internal virtual void OnTemplateApplied()
		{
		}

		/// <summary>The element the template built, if any.</summary>
		internal UIElement TemplateRoot => _templateRoot;

		protected DependencyObject GetTemplateChild(string childName)
		{
			if (_templateRoot == null || string.IsNullOrEmpty(childName)) return null;
			return FindNameCore(_templateRoot, childName);
		}

		/// <summary>Gives the control the focus: FocusManager records it and GotFocus/LostFocus are raised.</summary>
		public bool Focus(FocusState value)
		{
			if (value == FocusState.Unfocused) throw new ArgumentException("A control cannot be focused with FocusState.Unfocused.", nameof(value));
			if (!IsEnabled || Visibility != Visibility.Visible) return false;
			FocusManager.SetFocus(this, value);
			return true;
		}

		internal void OnFocusChanged(FocusState state, bool gotFocus)
		{
			FocusState = state;
			RaiseEvent(gotFocus ? GotFocusEvent : LostFocusEvent, new RoutedEventArgs { OriginalSource = this });
		}

		/// <summary>
		/// In this stub, only these events reach an On… override, and only on their original
		/// source; the Windows Runtime's Control also has overrides for events such as
		/// PointerWheelChanged, PointerCanceled and ManipulationDelta.
		/// </summary>
		internal override void OnRoutedEvent(RoutedEvent routedEvent, RoutedEventArgs args)
		{
			if (args.OriginalSource != this) return;
			if (routedEvent == GotFocusEvent) OnGotFocus(args);
			else if (routedEvent == LostFocusEvent) OnLostFocus(args);
			else if (routedEvent == TappedEvent) OnTapped((TappedRoutedEventArgs)args);
			else if (routedEvent == DoubleTappedEvent) OnDoubleTapped((DoubleTappedRoutedEventArgs)args);
			else if (routedEvent == RightTappedEvent) OnRightTapped((RightTappedRoutedEventArgs)args);
			else if (routedEvent == HoldingEvent) OnHolding((HoldingRoutedEventArgs)args);
			else if (routedEvent == KeyDownEvent) OnKeyDown((KeyRoutedEventArgs)args);
			else if (routedEvent == KeyUpEvent) OnKeyUp((KeyRoutedEventArgs)args);
			else if (routedEvent == PointerPressedEvent) OnPointerPressed((PointerRoutedEventArgs)args);
			else if (routedEvent == PointerMovedEvent) OnPointerMoved((PointerRoutedEventArgs)args);
			else if (routedEvent == PointerReleasedEvent) OnPointerReleased((PointerRoutedEventArgs)args);
			else if (routedEvent == PointerEnteredEvent) OnPointerEntered((PointerRoutedEventArgs)args);
			else if (routedEvent == PointerExitedEvent) OnPointerExited((PointerRoutedEventArgs)args);
			else if (routedEvent == ManipulationStartedEvent) OnManipulationStarted((ManipulationStartedRoutedEventArgs)args);
			else if (routedEvent == ManipulationCompletedEvent) OnManipulationCompleted((ManipulationCompletedRoutedEventArgs)args);
		}

		protected virtual void OnGotFocus(RoutedEventArgs e)
		{
		}

		protected virtual void OnLostFocus(RoutedEventArgs e)
		{
		}

		protected virtual void OnTapped(TappedRoutedEventArgs e)
		{
		}

		protected virtual void OnDoubleTapped(DoubleTappedRoutedEventArgs e)
		{
		}

		protected virtual void OnRightTapped(RightTappedRoutedEventArgs e)
		{
		}

		protected virtual void OnHolding(HoldingRoutedEventArgs e)
		{
		}

		protected virtual void OnKeyDown(KeyRoutedEventArgs e)
		{
		}

		protected virtual void OnKeyUp(KeyRoutedEventArgs e)
		{
		}

		protected virtual void OnPointerPressed(PointerRoutedEventArgs e)
		{
		}

		protected virtual void OnPointerMoved(PointerRoutedEventArgs e)
		{
		}

		protected virtual void OnPointerReleased(PointerRoutedEventArgs e)
		{
		}

		protected virtual void OnPointerEntered(PointerRoutedEventArgs e)
		{
		}

		protected virtual void OnPointerExited(PointerRoutedEventArgs e)
		{
		}

		protected virtual void OnManipulationStarted(ManipulationStartedRoutedEventArgs e)
		{
		}

		protected virtual void OnManipulationCompleted(ManipulationCompletedRoutedEventArgs e)
		{
		}

		internal override IEnumerable<UIElement> GetChildElements()
		{
			if (_templateRoot != null) yield return _templateRoot;
		}

		/// <summary>Applies the style found in the application's resources under DefaultStyleKey, unless a style was set.</summary>
		private void ApplyDefaultStyle()
		{
			var key = DefaultStyleKey;
			// In this stub, a Style that is already set keeps the default style out entirely, and
			// the key is looked up in the application's resources; in the Windows Runtime, the
			// default style comes from the theme resources and still supplies what an explicit
			// Style leaves unset.
			if (key == null || Style != null) return;
			var resources = Application.Current?.Resources;
			if (resources != null && resources.TryGetValue(key, out var style) && style is Style s) s.ApplyTo(this);
		}

		private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((Control)d).IsEnabledChanged?.Invoke(d, e);
		}

		private static void OnTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = (Control)d;
			if (!control._templateApplied) return;
			if (control._templateRoot != null) control.DetachChild(control._templateRoot);
			control._templateRoot = null;
			control._templateApplied = false;
			if (control.IsInLiveTree) control.ApplyTemplateCore();
		}
	}
}
