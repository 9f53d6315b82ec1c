using System;
using System.Reflection;
using System.Linq.Expressions;

using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views
{
	/// <summary>
	/// This class is used to create dependency properties, while preventing the use of magic Strings.
	/// This class will take care of the possibility to understand if it is creating an attached property
	/// or a standard dependency property.
	/// </summary>
	[Obsolete("Do not use DependencyPropertyFactory (performance issues related to the use of reflection, and memory leaks)")]
	public static class DependencyPropertyFactory
	{
		/// <summary>
		/// Factory used to create dependency properties, without a default value.
		/// This function will automatically determine if the property is attached or not.
		/// </summary>
		/// <typeparam name="T">The type of the property which must be created.</typeparam>
		/// <param name="propertySelector">Selector performing a reflection action, just to understand what is the name of the member, when building the DependencyProperty.</param>
		/// <returns>The created DependencyProperty.</returns>
		public static DependencyProperty Register<T>(Expression<Func<DependencyProperty>> propertySelector)
		{
			// Null metadata means no default value and no change callback.
			return InternalPropertyFactory<T>(propertySelector, null, false);
		}

		/// <summary>
		/// Factory used to create attached dependency properties, without a default value.
		/// </summary>
		/// <typeparam name="T">The type of the property which must be created.</typeparam>
		/// <param name="propertySelector">Selector performing a reflection action, just to understand what is the name of the member, when building the DependencyProperty.</param>
		/// <returns>The created DependencyProperty.</returns>
		public static DependencyProperty RegisterAttached<T>(Expression<Func<DependencyProperty>> propertySelector)
		{
			return InternalPropertyFactory<T>(propertySelector, null, true);
		}

		/// <summary>
		/// Factory used to create dependency properties, while specifying a default value to use.
		/// This function will automatically determine if the property is attached or not.
		/// </summary>
		/// <typeparam name="T">The type of the property which must be created.</typeparam>
		/// <param name="propertySelector">Selector performing a reflection action, just to understand what is the name of the member, when building the DependencyProperty.</param>
		/// <param name="defaultValue">The default value of the property.</param>
		/// <returns>The created DependencyProperty.</returns>
		public static DependencyProperty Register<T>(Expression<Func<DependencyProperty>> propertySelector, T defaultValue)
		{
			// Only a default value is supplied, with no change callback.
			return InternalRegister<T>(propertySelector, defaultValue, false);
		}

		/// <summary>
		/// Factory used to create attached dependency properties, while specifying a default value to use.
		/// </summary>
		/// <typeparam name="T">The type of the property which must be created.</typeparam>
		/// <param name="propertySelector">Selector performing a reflection action, just to understand what is the name of the member, when building the DependencyProperty.</param>
		/// <param name="defaultValue">The default value of the property.</param>
		/// <returns>The created DependencyProperty.</returns>
		public static DependencyProperty RegisterAttached<T>(Expression<Func<DependencyProperty>> propertySelector, T defaultValue)
		{
			return InternalRegister<T>(propertySelector, defaultValue, true);
		}

		/// <summary>
		/// Shared by every overload that ends up with no callback: the default value goes into
		/// plain metadata.
		/// </summary>
		private static DependencyProperty InternalRegister<T>(Expression<Func<DependencyProperty>> propertySelector, T defaultValue, bool isAttachedProperty)
		{
			return InternalPropertyFactory<T>(propertySelector, new PropertyMetadata(defaultValue), isAttachedProperty);
		}

		/// <summary>
		/// Factory used to create dependency properties, while specifying a default value to use, and an action to execute when the property is changed.
		/// This function will automatically determine if the property is attached or not.
		/// </summary>
		/// <typeparam name="T">The type of the property which must be created.</typeparam>
		/// <param name="propertySelector">Selector performing a reflection action, just to understand what is the name of the member, when building the DependencyProperty.</param>
		/// <param name="defaultValue">The default value of the property.</param>
		/// <param name="callback">Action to execute when the property change. This function will take only one parameter : the element on which the change occurred.</param>
		/// <returns>The created DependencyProperty.</returns>
		public static DependencyProperty Register<T>(Expression<Func<DependencyProperty>> propertySelector, T defaultValue,
			Action<object> callback)
		{
			return InternalRegister(propertySelector, defaultValue, callback, false); 
		}

		/// <summary>
		/// Factory used to create attached dependency properties, while specifying a default value to use, and an action to execute when the property is changed.
		/// </summary>
		/// <typeparam name="T">The type of the property which must be created.</typeparam>
		/// <param name="propertySelector">Selector performing a reflection action, just to understand what is the name of the member, when building the DependencyProperty.</param>
		/// <param name="defaultValue">The default value of the property.</param>
		/// <param name="callback">Action to execute when the property change. This function will take only one parameter : the element on which the change occurred.</param>
		/// <returns>The created DependencyProperty.</returns>
		public static DependencyProperty RegisterAttached<T>(Expression<Func<DependencyProperty>> propertySelector, T defaultValue,
			Action<object> callback)
		{
			return InternalRegister(propertySelector, defaultValue, callback, true);
		}

		private static DependencyProperty InternalRegister<T>(Expression<Func<DependencyProperty>> propertySelector, T defaultValue, Action<object> callback, bool isAttachedProperty)
		{
			// A null callback falls back to registering with only the default value.
			if (callback == null)
			{
				return InternalRegister(propertySelector, defaultValue, isAttachedProperty);
			}

			// The callback receives only the changed element; the old and new values are not
			// passed on.
			var metadata = new PropertyMetadata(defaultValue, (obj, e) => callback(obj));
			return InternalPropertyFactory<T>(propertySelector, metadata, isAttachedProperty);
		}

		/// <summary>
		/// Factory used to create dependency properties, while specifying a default value to use, and an action to execute when the property is changed.
		/// This function will automatically determine if the property is attached or not.
		/// </summary>
		/// <typeparam name="T">The type of the property which must be created.</typeparam>
		/// <param name="propertySelector">Selector performing a reflection action, just to understand what is the name of the member, when building the DependencyProperty.</param>
		/// <param name="defaultValue">The default value of the property.</param>
		/// <param name="callback">Action to execute when the property change. This function will take two parameters : <br />- Element on which the change occurred<br />- The new value of the property.</param>
		/// <returns>The created DependencyProperty.</returns>
		public static DependencyProperty Register<T>(Expression<Func<DependencyProperty>> propertySelector, T defaultValue,
			Action<object, T> callback)
		{
			return InternalRegister(propertySelector, defaultValue, callback, false); 
		}

		/// <summary>
		/// Factory used to create attached dependency properties, while specifying a default value to use, and an action to execute when the property is changed.
		/// </summary>
		/// <typeparam name="T">The type of the property which must be created.</typeparam>
		/// <param name="propertySelector">Selector performing a reflection action, just to understand what is the name of the member, when building the DependencyProperty.</param>
		/// <param name="defaultValue">The default value of the property.</param>
		/// <param name="callback">Action to execute when the property change. This function will take two parameters : <br />- Element on which the change occurred<br />- The new value of the property.</param>
		/// <returns>The created DependencyProperty.</returns>
		public static DependencyProperty RegisterAttached<T>(Expression<Func<DependencyProperty>> propertySelector, T defaultValue,
			Action<object, T> callback)
		{
			return InternalRegister(propertySelector, defaultValue, callback, true);
		}

		private static DependencyProperty InternalRegister<T>(Expression<Func<DependencyProperty>> propertySelector, T defaultValue, Action<object, T> callback, bool isAttachedProperty)
		{
			if (callback == null)
			{
				return InternalRegister(propertySelector, defaultValue, isAttachedProperty);
			}

			// A null new value reaches the callback as default(T). Reference types then get null
			// and value types get their zero value.
			var metadata = new PropertyMetadata(defaultValue,
					(obj, e) => callback(obj, (T)(e.NewValue ?? default(T))));

			return InternalPropertyFactory<T>(propertySelector, metadata, isAttachedProperty);
		}

		/// <summary>
		/// Factory used to create dependency properties, while specifying a default value to use, and an action to execute when the property is changed.
		/// This function will automatically determine if the property is attached or not.
		/// </summary>
		/// <typeparam name="T">The type of the property which must be created.</typeparam>
		/// <param name="propertySelector">Selector performing a reflection action, just to understand what is the name of the member, when building the DependencyProperty.</param>
		/// <param name="defaultValue">The default value of the property.</param>
		/// <param name="callback">Action to execute when the property change. This function will take three parameters : <br />- Element on which the change occurred<br />- The old value of the property<br />- The new value of the property.</param>
		/// <returns>The created DependencyProperty.</returns>
		public static DependencyProperty Register<T>(Expression<Func<DependencyProperty>> propertySelector, T defaultValue,
			Action<object, T, T> callback)
		{
			return InternalRegister(propertySelector, defaultValue, callback, false); 
		}

		/// <summary>
		/// Factory used to create attached dependency properties, while specifying a default value to use, and an action to execute when the property is changed.
		/// </summary>
		/// <typeparam name="T">The type of the property which must be created.</typeparam>
		/// <param name="propertySelector">Selector performing a reflection action, just to understand what is the name of the member, when building the DependencyProperty.</param>
		/// <param name="defaultValue">The default value of the property.</param>
		/// <param name="callback">Action to execute when the property change. This function will take three parameters : <br />- Element on which the change occurred<br />- The old value of the property<br />- The new value of the property.</param>
		/// <returns>The created DependencyProperty.</returns>
		public static DependencyProperty RegisterAttached<T>(Expression<Func<DependencyProperty>> propertySelector, T defaultValue,
			Action<object, T, T> callback)
		{
			return InternalRegister(propertySelector, defaultValue, callback, true);
		}

		private static DependencyProperty InternalRegister<T>(Expression<Func<DependencyProperty>> propertySelector, T defaultValue, Action<object, T, T> callback, bool isAttachedProperty)
		{
			if (callback == null)
			{
				return InternalRegister(propertySelector, defaultValue, isAttachedProperty);
			}

			// Both values fall back to default(T) when null, the same as the two-argument
			// callback.
			return InternalPropertyFactory<T>(propertySelector,
				new PropertyMetadata(defaultValue,
					(obj, e) => callback(obj, (T)(e.OldValue ?? default(T)), (T)(e.NewValue ?? default(T)))
				),
				isAttachedProperty);
		}

		/// <summary>
		/// Factory used to create dependency properties, while specifying a default value to use, and an observer to fill with the new values and old values when the property is changed.
		/// This function will automatically determine if the property is attached or not.
		/// </summary>
		/// <typeparam name="T">The type of the property which must be created.</typeparam>
		/// <param name="propertySelector">Selector performing a reflection action, just to understand what is the name of the member, when building the DependencyProperty.</param>
		/// <param name="defaultValue">The default value of the property.</param>
		/// <param name="dependencyObserver">Observer to fill with the new values and old values every times the property changed.</param>
		/// <returns>The created DependencyProperty.</returns>
		public static DependencyProperty Register<T>(Expression<Func<DependencyProperty>> propertySelector, T defaultValue,
			DependencyPropertyObserver<T> dependencyObserver)
		{
			return InternalRegister(propertySelector, defaultValue, dependencyObserver, false); 
		}

		/// <summary>
		/// Factory used to create dependency properties, while specifying a default value to use, and an observer to fill with the new values and old values when the property is changed.
		/// </summary>
		/// <typeparam name="T">The type of the property which must be created.</typeparam>
		/// <param name="propertySelector">Selector performing a reflection action, just to understand what is the name of the member, when building the DependencyProperty.</param>
		/// <param name="defaultValue">The default value of the property.</param>
		/// <param name="dependencyObserver">Observer to fill with the new values and old values every times the property changed.</param>
		/// <returns>The created DependencyProperty.</returns>
		public static DependencyProperty RegisterAttached<T>(Expression<Func<DependencyProperty>> propertySelector, T defaultValue,
			DependencyPropertyObserver<T> dependencyObserver)
		{
			return InternalRegister(propertySelector, defaultValue, dependencyObserver, true);
		}

		private static DependencyProperty InternalRegister<T>(Expression<Func<DependencyProperty>> propertySelector, T defaultValue, DependencyPropertyObserver<T> dependencyObserver, bool isAttachedProperty)
		{
			if (dependencyObserver == null)
			{
				return InternalRegister(propertySelector, defaultValue, isAttachedProperty);
			}

			// The cast is needed because DependencyPropertyObserver implements OnNext explicitly.
			// Every change on any element is pushed into the single observer, and subscribers tell
			// elements apart by Sender.
			return InternalPropertyFactory<T>(propertySelector,
				new PropertyMetadata(defaultValue,
					(obj, e) => ((IObserver<DependencyPropertyChanged<T>>)dependencyObserver).OnNext(new DependencyPropertyChanged<T>
					{
						Sender = obj,
						OldValue = (T)e.OldValue,
						NewValue = (T)e.NewValue
					})),
				isAttachedProperty);
		}

		/// <summary>
		/// Derives the registered name and owner from the selected field. For example, a static
		/// field "IsOpenProperty" declared on MyControl registers "IsOpen" on MyControl. T gives
		/// the value type, not the owner.
		/// </summary>
		private static DependencyProperty InternalPropertyFactory<T>(Expression<Func<DependencyProperty>> propertySelector, PropertyMetadata metadata, bool isAttachedProperty)
		{
			// The selector must have the shape () => Owner.SomeProperty. The checks below reject
			// anything other than a static field typed DependencyProperty, and each one throws
			// ArgumentException.
			var body = propertySelector.Body as MemberExpression;
			if (body == null)
			{
				throw new ArgumentException("You must pass a lambda selector of type ()=>MyDependencyProperty", "propertySelector");
			}

			var field = body.Member as FieldInfo;
			if (field == null)
			{
				throw new ArgumentException("The matched member must be a field", "propertySelector");
			}

			if (!field.IsStatic)
			{
				throw new ArgumentException("The matched member must be static", "propertySelector");
			}

			if (field.FieldType != typeof(DependencyProperty))
			{
				throw new ArgumentException("The selected property must be of type DependencyProperty, not " + field.FieldType.FullName, "propertySelector");
			}

			// The owner is the type that declares the field, whichever class makes the call.
			var ownerTypeTemp = body.Member.DeclaringType;
			var propName = body.Member.Name;

			// Name must end with "Property"
			if (!propName.EndsWith("Property", StringComparison.Ordinal) || propName.Length < 9)
			{
				throw new Exception("The property name MUST end with 'Property'.");
			}

			// Remove the ending "Property" from the name.
			propName = propName.Substring(0, propName.Length - 8);

			// Attached or not is decided only by the flag that the calling public overload passes.
			if (!isAttachedProperty)
			{
				return DependencyProperty.Register(propName, typeof(T), ownerTypeTemp, metadata);
			}
			else
			{
				return DependencyProperty.RegisterAttached(propName, typeof(T), ownerTypeTemp, metadata);
			}
		}
	}
}
