// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Windows.UI.Xaml
{
	/// <summary>Identifies a property that a <see cref="DependencyObject"/> keeps a value for.</summary>
	public sealed class DependencyProperty
	{
		private static readonly Dictionary<Type, List<DependencyProperty>> _byOwner = new Dictionary<Type, List<DependencyProperty>>();
		private static readonly object _unsetValue = new object();
		private readonly PropertyMetadata _metadata;

		private DependencyProperty(string name, Type propertyType, Type ownerType, PropertyMetadata metadata, bool isAttached)
		{
			Name = name;
			PropertyType = propertyType;
			OwnerType = ownerType;
			_metadata = metadata ?? new PropertyMetadata(null);
			IsAttached = isAttached;
		}

		/// <summary>The value that stands for "no value set" (returned by ReadLocalValue, accepted by converters).</summary>
		public static object UnsetValue => _unsetValue;

		internal string Name { get; }

		internal Type PropertyType { get; }

		internal Type OwnerType { get; }

		internal bool IsAttached { get; }

		/// <summary>True for properties whose value flows from parent to child (DataContext).</summary>
		internal bool Inherits { get; set; }

		public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
			=> Add(new DependencyProperty(name, propertyType, ownerType, typeMetadata, false));

		public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata)
			=> Add(new DependencyProperty(name, propertyType, ownerType, defaultMetadata, true));

		public PropertyMetadata GetMetadata(Type forType) => _metadata;

		/// <summary>The value a DependencyObject reports until one is set: the metadata default, or the type's default.</summary>
		internal object GetDefaultValue()
		{
			var value = _metadata.DefaultValue;
			if (value == null && PropertyType != null && PropertyType.GetTypeInfo().IsValueType && Nullable.GetUnderlyingType(PropertyType) == null)
			{
				value = Activator.CreateInstance(PropertyType);
			}
			return Coerce(value);
		}

		internal PropertyChangedCallback ChangedCallback => _metadata.PropertyChangedCallback;

		/// <summary>A number given for a property of another number type (an int default for a double property) is converted.</summary>
		internal object Coerce(object value)
		{
			if (value == null || PropertyType == null || PropertyType == typeof(object)) return value;
			var target = Nullable.GetUnderlyingType(PropertyType) ?? PropertyType;
			var type = value.GetType();
			if (type == target || !IsNumber(type) || !IsNumber(target)) return value;
			return Convert.ChangeType(value, target, global::System.Globalization.CultureInfo.InvariantCulture);
		}

		private static bool IsNumber(Type type)
			=> type == typeof(double) || type == typeof(float) || type == typeof(int) || type == typeof(long) || type == typeof(short)
				|| type == typeof(byte) || type == typeof(uint) || type == typeof(ulong) || type == typeof(ushort) || type == typeof(sbyte) || type == typeof(decimal);

		/// <summary>Finds the non-attached property called <paramref name="name"/> on <paramref name="type"/> or its bases.</summary>
		internal static DependencyProperty Find(Type type, string name)
		{
			// The identifiers are registered by the static initializers, which may not have run yet.
			for (var t = type; t != null; t = t.GetTypeInfo().BaseType)
			{
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			}
			lock (_byOwner)
			{
				for (var t = type; t != null; t = t.GetTypeInfo().BaseType)
				{
					if (_byOwner.TryGetValue(t, out var list))
					{
						foreach (var dp in list)
						{
							if (dp.Name == name) return dp;
						}
					}
				}
			}
			return null;
		}

		private static DependencyProperty Add(DependencyProperty dp)
		{
			lock (_byOwner)
			{
				if (dp.OwnerType != null)
				{
					if (!_byOwner.TryGetValue(dp.OwnerType, out var list)) _byOwner[dp.OwnerType] = list = new List<DependencyProperty>();
					list.Add(dp);
				}
			}
			return dp;
		}

		public override string ToString() => (OwnerType?.Name ?? "?") + "." + Name;
	}
}
