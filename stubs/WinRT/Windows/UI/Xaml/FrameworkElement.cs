// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Documents;

namespace Windows.UI.Xaml
{
	/// <summary>
	/// An element with size constraints, margins, alignment, a DataContext that flows to its children,
	/// resources, a name, bindings and the Loaded/Unloaded/SizeChanged/LayoutUpdated events.
	/// </summary>
	public class FrameworkElement : UIElement
	{
		private ResourceDictionary _resources;
		private int _treeGeneration;
		private bool _loadedRaised;
		private readonly Dictionary<DependencyProperty, BindingExpression> _bindings = new Dictionary<DependencyProperty, BindingExpression>();

		public FrameworkElement()
		{
		}

		public static DependencyProperty DataContextProperty { get; } = InheritedDataContext();
		public static DependencyProperty WidthProperty { get; } = DependencyProperty.Register("Width", typeof(double), typeof(FrameworkElement), new PropertyMetadata(double.NaN));
		public static DependencyProperty HeightProperty { get; } = DependencyProperty.Register("Height", typeof(double), typeof(FrameworkElement), new PropertyMetadata(double.NaN));
		public static DependencyProperty MinWidthProperty { get; } = DependencyProperty.Register("MinWidth", typeof(double), typeof(FrameworkElement), new PropertyMetadata(0.0));
		public static DependencyProperty MinHeightProperty { get; } = DependencyProperty.Register("MinHeight", typeof(double), typeof(FrameworkElement), new PropertyMetadata(0.0));
		public static DependencyProperty MaxWidthProperty { get; } = DependencyProperty.Register("MaxWidth", typeof(double), typeof(FrameworkElement), new PropertyMetadata(double.PositiveInfinity));
		public static DependencyProperty MaxHeightProperty { get; } = DependencyProperty.Register("MaxHeight", typeof(double), typeof(FrameworkElement), new PropertyMetadata(double.PositiveInfinity));
		public static DependencyProperty MarginProperty { get; } = DependencyProperty.Register("Margin", typeof(Thickness), typeof(FrameworkElement), new PropertyMetadata(new Thickness()));
		public static DependencyProperty HorizontalAlignmentProperty { get; } = DependencyProperty.Register("HorizontalAlignment", typeof(HorizontalAlignment), typeof(FrameworkElement), new PropertyMetadata(HorizontalAlignment.Stretch));
		public static DependencyProperty VerticalAlignmentProperty { get; } = DependencyProperty.Register("VerticalAlignment", typeof(VerticalAlignment), typeof(FrameworkElement), new PropertyMetadata(VerticalAlignment.Stretch));
		public static DependencyProperty StyleProperty { get; } = DependencyProperty.Register("Style", typeof(Style), typeof(FrameworkElement), new PropertyMetadata(null, OnStyleChanged));
		public static DependencyProperty NameProperty { get; } = DependencyProperty.Register("Name", typeof(string), typeof(FrameworkElement), new PropertyMetadata(string.Empty));
		public static DependencyProperty TagProperty { get; } = DependencyProperty.Register("Tag", typeof(object), typeof(FrameworkElement), new PropertyMetadata(null));
		public static DependencyProperty FlowDirectionProperty { get; } = DependencyProperty.Register("FlowDirection", typeof(FlowDirection), typeof(FrameworkElement), new PropertyMetadata(FlowDirection.LeftToRight));

		public object DataContext { get => GetValue(DataContextProperty); set => SetValue(DataContextProperty, value); }
		public double Width { get => (double)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }
		public double Height { get => (double)GetValue(HeightProperty); set => SetValue(HeightProperty, value); }
		public double MinWidth { get => (double)GetValue(MinWidthProperty); set => SetValue(MinWidthProperty, value); }
		public double MinHeight { get => (double)GetValue(MinHeightProperty); set => SetValue(MinHeightProperty, value); }
		public double MaxWidth { get => (double)GetValue(MaxWidthProperty); set => SetValue(MaxWidthProperty, value); }
		public double MaxHeight { get => (double)GetValue(MaxHeightProperty); set => SetValue(MaxHeightProperty, value); }
		public Thickness Margin { get => (Thickness)GetValue(MarginProperty); set => SetValue(MarginProperty, value); }
		public HorizontalAlignment HorizontalAlignment { get => (HorizontalAlignment)GetValue(HorizontalAlignmentProperty); set => SetValue(HorizontalAlignmentProperty, value); }
		public VerticalAlignment VerticalAlignment { get => (VerticalAlignment)GetValue(VerticalAlignmentProperty); set => SetValue(VerticalAlignmentProperty, value); }
		public Style Style { get => (Style)GetValue(StyleProperty); set => SetValue(StyleProperty, value); }
		public string Name { get => (string)GetValue(NameProperty); set => SetValue(NameProperty, value); }
		public object Tag { get => GetValue(TagProperty); set => SetValue(TagProperty, value); }
		public FlowDirection FlowDirection { get => (FlowDirection)GetValue(FlowDirectionProperty); set => SetValue(FlowDirectionProperty, value); }

		public double ActualWidth => RenderSize.Width;
		public double ActualHeight => RenderSize.Height;

		/// <summary>The element's own resources (created on first use).</summary>
		public ResourceDictionary Resources
		{
			get => _resources ?? (_resources = new ResourceDictionary());
			set => _resources = value;
		}

		/// <summary>The element this one is a child of, or null.</summary>
		public DependencyObject Parent => ParentElement;

		public event RoutedEventHandler Loaded;

		public event RoutedEventHandler Unloaded;

		public event SizeChangedEventHandler SizeChanged;

		public event EventHandler<object> LayoutUpdated;

		public event TypedEventHandler<FrameworkElement, DataContextChangedEventArgs> DataContextChanged;

		/// <summary>Finds the element called <paramref name="name"/> in this element's subtree.</summary>
		public object FindName(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			return FindNameCore(this, name);
		}

		/// <summary>
		/// Searches depth-first: first this element's own name, then the text elements it shows,
		/// then each child element in turn. The platform instead looks the name up in the XAML
		/// namescope the element belongs to, so it can find elements outside this subtree and does
		/// not reach into another namescope, such as a template's.
		/// </summary>
		internal static DependencyObject FindNameCore(UIElement root, string name)
		{
			if (root is FrameworkElement fe && fe.Name == name) return fe;
			foreach (var element in TextLayout.TopElements(root))
			{
				var named = element.FindName(name);
				if (named != null) return named;
			}
			foreach (var child in root.GetChildElements())
			{
				var found = FindNameCore(child, name);
				if (found != null) return found;
			}
			return null;
		}

		/// <summary>
		/// Returns whatever GetBindingExpression finds for the property after the binding is set,
		/// which may be null; the platform's SetBinding returns nothing.
		/// </summary>
		public BindingExpression SetBinding(DependencyProperty dp, BindingBase binding)
		{
			BindingOperations.SetBinding(this, dp, binding);
			return GetBindingExpression(dp);
		}

		public BindingExpression GetBindingExpression(DependencyProperty dp)
			=> dp != null && _bindings.TryGetValue(dp, out var expression) ? expression : null;

		internal void StoreBinding(DependencyProperty dp, BindingExpression expression)
		{
			if (_bindings.TryGetValue(dp, out var old)) old.Detach();
			if (expression == null) _bindings.Remove(dp);
			else _bindings[dp] = expression;
		}

		protected virtual Size MeasureOverride(Size availableSize)
		{
			var desired = new Size(0, 0);
			foreach (var child in GetChildElements())
			{
				child.Measure(availableSize);
				desired = new Size(Math.Max(desired.Width, child.DesiredSize.Width), Math.Max(desired.Height, child.DesiredSize.Height));
			}
			return desired;
		}

		protected virtual Size ArrangeOverride(Size finalSize)
		{
			foreach (var child in GetChildElements())
			{
				child.Arrange(new Rect(0, 0, finalSize.Width, finalSize.Height));
			}
			return finalSize;
		}

		protected virtual void OnApplyTemplate()
		{
		}

		/// <summary>Lets Control run OnApplyTemplate through the FrameworkElement override chain.</summary>
		internal void CallOnApplyTemplate() => OnApplyTemplate();

		internal override Size MeasureCore(Size availableSize)
		{
			var margin = Margin;
			var marginWidth = margin.Left + margin.Right;
			var marginHeight = margin.Top + margin.Bottom;
			var available = new Size(
				Constrain(Math.Max(0, availableSize.Width - marginWidth), Width, MinWidth, MaxWidth),
				Constrain(Math.Max(0, availableSize.Height - marginHeight), Height, MinHeight, MaxHeight));
			var desired = MeasureOverride(available);
			var width = Constrain(desired.Width, Width, MinWidth, MaxWidth);
			var height = Constrain(desired.Height, Height, MinHeight, MaxHeight);
			width = Math.Max(0, width + marginWidth);
			height = Math.Max(0, height + marginHeight);
			if (!double.IsInfinity(availableSize.Width)) width = Math.Min(width, availableSize.Width);
			if (!double.IsInfinity(availableSize.Height)) height = Math.Min(height, availableSize.Height);
			return new Size(Finite(width), Finite(height));
		}

		internal override Size ArrangeCore(Rect finalRect)
		{
			var margin = Margin;
			var width = Math.Max(0, finalRect.Width - margin.Left - margin.Right);
			var height = Math.Max(0, finalRect.Height - margin.Top - margin.Bottom);
			if (HorizontalAlignment != HorizontalAlignment.Stretch || double.IsInfinity(width)) width = Math.Min(width, Math.Max(0, DesiredSize.Width - margin.Left - margin.Right));
			if (VerticalAlignment != VerticalAlignment.Stretch || double.IsInfinity(height)) height = Math.Min(height, Math.Max(0, DesiredSize.Height - margin.Top - margin.Bottom));
			width = Constrain(width, Width, MinWidth, MaxWidth);
			height = Constrain(height, Height, MinHeight, MaxHeight);
			var result = ArrangeOverride(new Size(Finite(width), Finite(height)));
			return new Size(Finite(Math.Max(0, result.Width)), Finite(Math.Max(0, result.Height)));
		}

		internal override void OnRenderSizeChanged(Size previousSize, Size newSize)
		{
			SizeChanged?.Invoke(this, new SizeChangedEventArgs(previousSize, newSize));
		}

		internal void RaiseLayoutUpdated() => LayoutUpdated?.Invoke(this, null);

		/// <summary>The template is built as the element enters the tree; as in a layout pass, an error there goes to Application.UnhandledException.</summary>
		internal override void OnEnteringLiveTree()
		{
			try
			{
				ApplyTemplateCore();
			}
			catch (Exception ex)
			{
				Application.ReportUnhandled(ex);
			}
		}

		/// <summary>Loaded is raised after the element entered the tree, after the layout pass and the normal work queued (as the platform raises it after layout).</summary>
		internal override void OnEnteredLiveTree()
		{
			var generation = ++_treeGeneration;
			Window.Main.Dispatcher.Post(CoreDispatcherPriority.Low, () =>
			{
				if (!IsInLiveTree || generation != _treeGeneration || _loadedRaised) return;
				_loadedRaised = true;
				Loaded?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
			});
		}

		internal override void OnLeftLiveTree()
		{
			_treeGeneration++;
			if (!_loadedRaised) return;
			_loadedRaised = false;
			Unloaded?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
		}

		/// <summary>Builds the element's template (Control) before it is shown.</summary>
		internal virtual bool ApplyTemplateCore() => false;

		internal override void OnPropertyChangedInternal(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChangedInternal(e);
			if (e.Property == DataContextProperty)
			{
				DataContextChanged?.Invoke(this, new DataContextChangedEventArgs(e.NewValue));
				foreach (var binding in _bindings.Values.ToList()) binding.OnDataContextChanged();
			}
			else if (e.Property == WidthProperty || e.Property == HeightProperty || e.Property == MarginProperty
				|| e.Property == MinWidthProperty || e.Property == MaxWidthProperty || e.Property == MinHeightProperty || e.Property == MaxHeightProperty)
			{
				// Only size, min/max and margin changes schedule layout here. Changing
				// HorizontalAlignment or VerticalAlignment does not, although the platform
				// arranges the element again when its alignment changes.
				Window.ScheduleLayout(this);
			}
		}

		/// <summary>
		/// Only the new style is applied, and a null style does nothing here. On the platform,
		/// clearing or replacing Style drops the values the old style's setters gave.
		/// </summary>
		private static void OnStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(e.NewValue as Style)?.ApplyTo(d);
		}

		private static DependencyProperty InheritedDataContext()
		{
			var dp = DependencyProperty.Register("DataContext", typeof(object), typeof(FrameworkElement), new PropertyMetadata(null));
			dp.Inherits = true;
			return dp;
		}

		private static double Constrain(double value, double exact, double min, double max)
		{
			if (!double.IsNaN(exact)) value = exact;
			value = Math.Min(value, max);
			return Math.Max(value, min);
		}

		private static double Finite(double value) => double.IsInfinity(value) || double.IsNaN(value) ? 0 : value;
	}
}
