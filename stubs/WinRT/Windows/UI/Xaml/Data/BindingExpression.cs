// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Windows.UI.Core;
using Windows.UI.Xaml.Controls;

namespace Windows.UI.Xaml.Data
{
	/// <summary>
	/// A live binding: reads the source path (dependency properties and CLR properties, following
	/// INotifyPropertyChanged and dependency-property changes), writes the target, and for TwoWay
	/// bindings writes target changes back (UpdateSource does it on demand).
	/// </summary>
	public sealed class BindingExpression : BindingExpressionBase
	{
		private readonly DependencyObject _target;
		private readonly DependencyProperty _property;
		private readonly List<Action> _unsubscribe = new List<Action>();
		private object _leaf;
		private string _leafName;
		private bool _updatingTarget;
		private bool _updatingSource;
		private bool _attached;

		internal BindingExpression(DependencyObject target, DependencyProperty property, Binding binding)
		{
			_target = target;
			_property = property;
			ParentBinding = binding;
		}

		public Binding ParentBinding { get; }

		/// <summary>The object the path starts from.</summary>
		public object DataItem { get; private set; }

		/// <summary>Writes the target's value to the source property.</summary>
		public void UpdateSource()
		{
			if (_leaf == null || _leafName == null || _updatingTarget) return;
			var value = _target.GetValue(_property);
			var binding = ParentBinding;
			try
			{
				_updatingSource = true;
				if (_leaf is DependencyObject d && DependencyProperty.Find(d.GetType(), _leafName) is DependencyProperty dp)
				{
					if (binding.Converter != null) value = binding.Converter.ConvertBack(value, dp.PropertyType, binding.ConverterParameter, binding.ConverterLanguage);
					d.SetValue(dp, value);
				}
				else
				{
					var property = _leaf.GetType().GetRuntimeProperty(_leafName);
					if (property == null || !property.CanWrite) return;
					if (binding.Converter != null) value = binding.Converter.ConvertBack(value, property.PropertyType, binding.ConverterParameter, binding.ConverterLanguage);
					property.SetValue(_leaf, ToType(value, property.PropertyType));
				}
			}
			finally
			{
				_updatingSource = false;
			}
		}

		internal void Attach()
		{
			_attached = true;
			_target.PropertyChangedInternal += OnTargetChanged;
			Refresh();
		}

		internal void Detach()
		{
			_attached = false;
			_target.PropertyChangedInternal -= OnTargetChanged;
			Unsubscribe();
		}

		internal void OnDataContextChanged()
		{
			if (_attached && ParentBinding.Source == null && ParentBinding.RelativeSource == null) Refresh();
		}

		private void OnTargetChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			if (e.Property != _property || _updatingTarget) return;
			// Any trigger other than Explicit writes the source on every target change, so a
			// TwoWay binding on TextBox.Text pushes each keystroke at once; in UWP the Default
			// trigger for TextBox.Text waits until focus is lost.
			if (ParentBinding.Mode == BindingMode.TwoWay && ParentBinding.UpdateSourceTrigger != UpdateSourceTrigger.Explicit) UpdateSource();
		}

		/// <summary>Walks the path again from the source, subscribing to every step, and writes the target.</summary>
		private void Refresh()
		{
			if (!_attached || _updatingSource) return;
			Unsubscribe();
			var binding = ParentBinding;
			var source = ResolveSource();
			DataItem = source;
			var segments = binding.Path?.Segments ?? new List<string>();
			var current = source;
			var found = true;
			_leaf = null;
			_leafName = null;
			for (var i = 0; i < segments.Count; i++)
			{
				if (current == null)
				{
					found = false;
					break;
				}
				var name = segments[i];
				if (i == segments.Count - 1)
				{
					_leaf = current;
					_leafName = name;
				}
				if (binding.Mode != BindingMode.OneTime) Subscribe(current, name);
				if (!TryRead(current, name, out current))
				{
					found = false;
					Application.Current?.DebugSettings.ReportBindingFailed("BindingExpression path error: '" + name + "' property not found on '" + _leaf?.GetType() + "'. Target: " + _property);
					break;
				}
			}

			object value;
			if (!found)
			{
				if (binding.FallbackValue == null) return;
				value = binding.FallbackValue;
			}
			else
			{
				value = current;
				if (value == null && binding.TargetNullValue != null) value = binding.TargetNullValue;
				if (binding.Converter != null) value = binding.Converter.Convert(value, _property.PropertyType, binding.ConverterParameter, binding.ConverterLanguage);
				else value = ToType(value, _property.PropertyType);
			}
			try
			{
				_updatingTarget = true;
				_target.SetValue(_property, value);
			}
			finally
			{
				_updatingTarget = false;
			}
		}

		private object ResolveSource()
		{
			var binding = ParentBinding;
			if (binding.Source != null) return binding.Source;
			if (binding.RelativeSource?.Mode == RelativeSourceMode.Self) return _target;
			// The nearest Control ancestor is taken as the templated parent. UWP instead uses the
			// control whose template produced the target, which is a different object for an
			// element placed in another control's content.
			if (binding.RelativeSource?.Mode == RelativeSourceMode.TemplatedParent)
			{
				for (var parent = (_target as UIElement)?.ParentElement; parent != null; parent = (parent as UIElement)?.ParentElement)
				{
					if (parent is Control) return parent;
				}
				return null;
			}
			if (!string.IsNullOrEmpty(binding.ElementName) && _target is UIElement element)
			{
				UIElement root = element;
				while (root.ParentElement is UIElement parent) root = parent;
				return FrameworkElement.FindNameCore(root, binding.ElementName);
			}
			return (_target as FrameworkElement)?.DataContext;
		}

		/// <summary>Converts simple values the way bindings do: anything to text for a string property, text and numbers between each other.</summary>
		private static object ToType(object value, Type type)
		{
			if (value == null || type == null || type == typeof(object) || type.GetTypeInfo().IsAssignableFrom(value.GetType().GetTypeInfo())) return value;
			var target = Nullable.GetUnderlyingType(type) ?? type;
			try
			{
				if (target == typeof(string)) return value.ToString();
				if (target.GetTypeInfo().IsEnum && value is string text) return Enum.Parse(target, text);
				if (value is IConvertible && typeof(IConvertible).GetTypeInfo().IsAssignableFrom(target.GetTypeInfo())) return Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
			}
			catch (FormatException)
			{
			}
			catch (InvalidCastException)
			{
			}
			catch (OverflowException)
			{
			}
			catch (ArgumentException)
			{
			}
			return value;
		}

		private static bool TryRead(object source, string name, out object value)
		{
			if (source is DependencyObject d && DependencyProperty.Find(d.GetType(), name) is DependencyProperty dp)
			{
				value = d.GetValue(dp);
				return true;
			}
			var property = source.GetType().GetRuntimeProperty(name);
			// An indexer step such as [0] fails here and reports a path error, whereas UWP binding
			// paths accept indexers.
			if (property == null || !property.CanRead || property.GetIndexParameters().Length > 0)
			{
				value = null;
				return false;
			}
			value = property.GetValue(source);
			return true;
		}

		private void Subscribe(object source, string name)
		{
			if (source is DependencyObject d)
			{
				Action<DependencyObject, DependencyPropertyChangedEventArgs> handler = (s, e) =>
				{
					if (e.Property.Name == name) Refresh();
				};
				d.PropertyChangedInternal += handler;
				_unsubscribe.Add(() => d.PropertyChangedInternal -= handler);
			}
			if (source is INotifyPropertyChanged npc)
			{
				PropertyChangedEventHandler handler = (s, e) =>
				{
					if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name) RefreshOnTargetThread();
				};
				npc.PropertyChanged += handler;
				_unsubscribe.Add(() => npc.PropertyChanged -= handler);
			}
		}

		private void RefreshOnTargetThread()
		{
			var dispatcher = _target.Dispatcher;
			if (dispatcher.HasThreadAccess) Refresh();
			else dispatcher.Post(CoreDispatcherPriority.Normal, Refresh);
		}

		private void Unsubscribe()
		{
			foreach (var action in _unsubscribe) action();
			_unsubscribe.Clear();
		}
	}
}
