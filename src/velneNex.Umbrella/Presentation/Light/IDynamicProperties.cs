/*
 * Dynamic properties of a view model. Properties are registered by name and each exposes its value
 * as a subject. On-demand providers try to get or set a value by property name and report whether
 * they succeeded.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Presentation.Light
{
	public interface IDynamicProperties
	{
		IDynamicProperty Register(string name);

		void Register(IOnDemandDynamicPropertyProvider onDemandProvider);

		IEnumerable<IDynamicProperty> Properties { get; }
	}

	public interface IOnDemandDynamicPropertyProvider
	{
		bool TryGetValue(IDynamicProperties dynamicProperties, string propertyName, out object value);

		bool TrySetValue(IDynamicProperties dynamicProperties, string propertyName, object value);
	}

	public interface IDynamicProperty : IDisposable
	{
		string Name { get; }

		ISubject<PropertyChangedMessage> Value { get; }
	}

	public interface IDynamicProperty<T> : IDynamicProperty
	{
		/// <summary>
		/// The typed variant hides the base Value with a subject of T, while the base interface's
		/// Value still carries PropertyChangedMessage.
		/// </summary>
		new ISubject<T, T> Value { get; }
	}
}
