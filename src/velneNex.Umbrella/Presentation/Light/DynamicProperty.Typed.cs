/*
 * Gives a typed view over an untyped dynamic property. Values pushed into the typed subject are
 * wrapped in change messages for the inner property, and inner messages come back out cast to T.
 * Name, disposal and the last-value queries all go to the inner property.
 */
using velneNex.Umbrella.Extensions;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Presentation.Light
{
	internal class DynamicProperty<T> : IDynamicProperty<T>, _IDynamicProperty
	{
		private readonly IDynamicProperty _inner;
		private readonly ISubject<T, T> _value;

		public DynamicProperty(ViewModelBase vm, IDynamicProperty inner)
		{
			_inner = inner;
			var innerValue = _inner.Value;

			// Writes pass the view model as the message source; errors and completion go straight
			// through to the inner subject.
			var adapter =
				System.Reactive.Observer.Create<T>
				(
					t => innerValue.OnNext(new PropertyChangedMessage(vm, t)),
					innerValue.OnError,
					innerValue.OnCompleted
				);

			// Null values become default(T); other values are cast and throw if the type does not
			// match.
			var values = innerValue
				.Select(m => m.Value.SelectOrDefault(val => (T)val, default(T)));

			_value = Subject.Create<T>(adapter, values);
		}

		public void Dispose()
		{
			_inner.Dispose();
		}

		public string Name { get { return _inner.Name; } }

		ISubject<T, T> IDynamicProperty<T>.Value { get { return _value; } }

		ISubject<PropertyChangedMessage> IDynamicProperty.Value { get { return _inner.Value; } }

		object _IDynamicProperty.GetLastValue() => ((_IDynamicProperty)_inner).GetLastValue();

		object _IDynamicProperty.PeekLastValue() => ((_IDynamicProperty)_inner).PeekLastValue();

		Task _IDynamicProperty.GetInitializedOnGetValue() => ((_IDynamicProperty)_inner).GetInitializedOnGetValue();
	}
}
