// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Reflection;
using Windows.UI.Core;

namespace Windows.UI.Xaml
{
	/// <summary>
	/// An object that keeps a value per <see cref="DependencyProperty"/>: the value set, else (for inherited
	/// properties) the parent's, else the metadata default. Each change of the effective value calls the
	/// property's <see cref="PropertyChangedCallback"/>.
	/// </summary>
	public class DependencyObject
	{
		private readonly Dictionary<DependencyProperty, object> _values = new Dictionary<DependencyProperty, object>();
		private readonly CoreDispatcher _dispatcher;

		public DependencyObject()
		{
			_dispatcher = CoreDispatcher.ForCurrentThread;
		}

		/// <summary>The dispatcher of the UI thread this object belongs to.</summary>
		public CoreDispatcher Dispatcher => _dispatcher ?? Window.Main.Dispatcher;

		/// <summary>Raised after the effective value of any property changed (bindings listen here).</summary>
		internal event Action<DependencyObject, DependencyPropertyChangedEventArgs> PropertyChangedInternal;

		public object GetValue(DependencyProperty dp)
		{
			if (dp == null) throw new ArgumentNullException(nameof(dp));
			return _values.TryGetValue(dp, out var value) ? value : GetNonLocalValue(dp);
		}

		public void SetValue(DependencyProperty dp, object value)
		{
			if (dp == null) throw new ArgumentNullException(nameof(dp));
			if (value == DependencyProperty.UnsetValue)
			{
				ClearValue(dp);
				return;
			}
			value = dp.Coerce(value);
			var old = GetValue(dp);
			_values[dp] = value;
			RaiseIfChanged(dp, old, value);
		}

		public void ClearValue(DependencyProperty dp)
		{
			if (dp == null) throw new ArgumentNullException(nameof(dp));
			if (!_values.ContainsKey(dp)) return;
			var old = GetValue(dp);
			_values.Remove(dp);
			RaiseIfChanged(dp, old, GetValue(dp));
		}

		public object ReadLocalValue(DependencyProperty dp)
		{
			if (dp == null) throw new ArgumentNullException(nameof(dp));
			return _values.TryGetValue(dp, out var value) ? value : DependencyProperty.UnsetValue;
		}

		internal bool HasLocalValue(DependencyProperty dp) => _values.ContainsKey(dp);

		/// <summary>The object an inherited property's value comes from when none is set here.</summary>
		internal virtual DependencyObject InheritanceParent => null;

		private object GetNonLocalValue(DependencyProperty dp)
		{
			if (dp.Inherits)
			{
				var parent = InheritanceParent;
				if (parent != null) return parent.GetValue(dp);
			}
			return dp.GetDefaultValue();
		}

		/// <summary>Tells this object that an inherited value coming from its parent changed.</summary>
		internal void OnInheritedValueChanged(DependencyProperty dp, object oldValue, object newValue)
		{
			if (_values.ContainsKey(dp)) return;
			RaiseIfChanged(dp, oldValue, newValue);
		}

		private void RaiseIfChanged(DependencyProperty dp, object oldValue, object newValue)
		{
			if (AreSame(oldValue, newValue)) return;
			var args = new DependencyPropertyChangedEventArgs(dp, oldValue, newValue);
			OnPropertyChangedInternal(args);
			dp.ChangedCallback?.Invoke(this, args);
			PropertyChangedInternal?.Invoke(this, args);
		}

		/// <summary>Hook for the stand-in's own classes, run before the property's callback.</summary>
		internal virtual void OnPropertyChangedInternal(DependencyPropertyChangedEventArgs e)
		{
		}

		private static bool AreSame(object a, object b)
		{
			if (ReferenceEquals(a, b)) return true;
			if (a == null || b == null) return false;
			if (a is string || a.GetType().GetTypeInfo().IsValueType) return a.Equals(b);
			return false;
		}
	}
}
