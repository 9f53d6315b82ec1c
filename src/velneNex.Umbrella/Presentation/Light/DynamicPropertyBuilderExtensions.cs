using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;

namespace velneNex.Umbrella.Presentation.Light
{
	/// <summary>
	/// Extensions for the <see cref="IDynamicPropertyBuilder"/> class.
	/// </summary>
	public static class DynamicPropertyBuilderExtensions
	{
		/// <summary>
		/// Defines the name of the property.
		/// </summary>
		/// <param name="builder"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		public static IDynamicPropertyBuilder Name(this IDynamicPropertyBuilder builder, string name)
		{
			builder.PropertyName = name;

			return builder;
		}

		/// <summary>
		/// Defines the name of the <see cref="IDynamicProperty"/> after an existing one.
		/// </summary>
		/// <param name="builder"></param>
		/// <param name="property"></param>
		/// <returns></returns>
		public static IDynamicPropertyBuilder Name(this IDynamicPropertyBuilder builder, IDynamicProperty property)
		{
			builder.PropertyName = property.Name;

			return builder;
		}

		/// <summary>
		/// Disables all options of given a Dynamic Property
		/// </summary>
		/// <param name="builder"></param>
		/// <returns></returns>
		public static IDynamicPropertyBuilder NoBehavior(this IDynamicPropertyBuilder builder)
		{
			builder.PropertyBehavior = DynamicPropertyBehavior.None;

			return builder;
		}

		/// <summary>
		/// Unsubscribes the dynamic property as soon as the first value is received.
		/// </summary>
		/// <param name="builder"></param>
		/// <returns></returns>
		public static IDynamicPropertyBuilder ReleaseSubscription(this IDynamicPropertyBuilder builder)
		{
			// Only the KeepAlive flag is cleared; every other behavior flag keeps its current
			// value.
			builder.PropertyBehavior = builder.PropertyBehavior & ~DynamicPropertyBehavior.KeepAlive;

			return builder;
		}

		/// <summary>
		/// Keeps the dynamic property subscribed even after the first result was received.
		/// </summary>
		/// <param name="builder"></param>
		/// <returns></returns>
		public static IDynamicPropertyBuilder KeepSubscriptionAlive(this IDynamicPropertyBuilder builder)
		{
			// Sets KeepAlive without touching the other flags, so it can be combined with either
			// subscription trigger.
			builder.PropertyBehavior = builder.PropertyBehavior | DynamicPropertyBehavior.KeepAlive;

			return builder;
		}

		/// <summary>
		/// Tells the Dynamic Property to subscribe when <see cref="DynamicProperties.IDynamicProperties.TryGetProperty{T}"/> is called, but not before.
		/// </summary>
		/// <param name="builder"></param>
		/// <returns></returns>
		/// <remarks>
		/// The SubscribeOnGetValue and SubscribeOnViewLoaded options are mutually exclusive.
		/// Subscribe on get value behavior by default.
		/// </remarks>
		public static IDynamicPropertyBuilder SubscribeOnGetValue(this IDynamicPropertyBuilder builder)
		{
			// Setting one trigger and clearing the other keeps the two triggers mutually
			// exclusive; the last call wins.
			builder.PropertyBehavior = builder.PropertyBehavior | DynamicPropertyBehavior.SubscribeOnGetValue;
			builder.PropertyBehavior = builder.PropertyBehavior & ~DynamicPropertyBehavior.SubscribeOnViewLoaded;

			return builder;
		}

		/// <summary>
		/// Tells the Dynamic Property to subscribe when <see cref="IViewModel.LoadView"/> is called, but not before.
		/// </summary>
		/// <param name="builder"></param>
		/// <returns></returns>
		/// <remarks>
		/// The SubscribeOnGetValue and SubscribeOnViewLoaded options are mutually exclusive.
		/// </remarks>
		public static IDynamicPropertyBuilder SubscribeOnViewLoaded(this IDynamicPropertyBuilder builder)
		{
			// Mirrors SubscribeOnGetValue: the GetValue trigger is cleared, so the two flags are
			// never set together after this call.
			builder.PropertyBehavior = builder.PropertyBehavior | DynamicPropertyBehavior.SubscribeOnViewLoaded;
			builder.PropertyBehavior = builder.PropertyBehavior & ~DynamicPropertyBehavior.SubscribeOnGetValue;

			return builder;
		}

		/// <summary>
		/// Generates the observable using a subject.
		/// </summary>
		/// <param name="builder"></param>
		/// <param name="subject"></param>
		/// <returns></returns>
		/// <remarks>
		/// The subject is returned within a disposable, intended to allow to trigger the
		/// initial property value, for example by calling a worker.
		/// </remarks>
		public static IDynamicPropertyBuilder Subject(this IDynamicPropertyBuilder builder, Func<ISubject<PropertyChangedMessage>, IDisposable> subject)
		{
			// A later call to Task is stored separately and does not clear this subject builder;
			// only the last Subject or Observe call on a builder is kept.
			builder.SubjectBuilder = subject;

			return builder;
		}

		/// <summary>
		/// Generates the observable using a task.
		/// </summary>
		/// <param name="builder"></param>
		/// <param name="task"></param>
		/// <returns></returns>
		public static IDynamicPropertyBuilder Task(this IDynamicPropertyBuilder builder, Func<CancellationToken, Task<PropertyChangedMessage>> task)
		{
			// Only the last Task or Value call on a builder is kept, because each one overwrites
			// TaskBuilder.
			builder.TaskBuilder = task;

			return builder;
		}

		/// <summary>
		/// Generates the observable using an IObservable.
		/// </summary>
		/// <param name="builder"></param>
		/// <param name="propertyBuilder"></param>
		/// <returns></returns>
		public static IDynamicPropertyBuilder Observe<T>(this IDynamicPropertyBuilder builder, Func<IObservable<T>> propertyBuilder)
		{
			// The observable factory is invoked only when the subject builder runs, not here. The
			// returned subscription is the disposable that ends the property's feed.
			return builder.Subject(s => propertyBuilder().Select(v => new PropertyChangedMessage(builder, v)).Subscribe(s));
		}

		/// <summary>
		/// Defines the property value.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="builder"></param>
		/// <param name="propertyBuilder"></param>
		/// <returns></returns>
		/// <remarks>
		/// Calls <see cref="Task"/>.
		/// </remarks>
		public static IDynamicPropertyBuilder Value<T>(this IDynamicPropertyBuilder builder, Func<T> propertyBuilder)
		{
			// The value is computed synchronously inside an async lambda that has no await, so an
			// exception from propertyBuilder surfaces through the returned task. The cancellation
			// token is ignored.
			return builder.Task(async ct => new PropertyChangedMessage(builder, propertyBuilder()));
		}

		/// <summary>
		/// Defines the property value.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="builder"></param>
		/// <param name="propertyBuilder"></param>
		/// <returns></returns>
		/// <remarks>
		/// Calls <see cref="Task"/>.
		/// </remarks>
		public static IDynamicPropertyBuilder Value<T>(this IDynamicPropertyBuilder builder, Func<CancellationToken, Task<T>> propertyBuilder)
		{
			// The token is passed on to the user's task, so cancelling the property build can
			// cancel the underlying work.
			return builder.Task(async ct => new PropertyChangedMessage(
				builder,
				await propertyBuilder(ct)
			));
		}

		/// <summary>
		/// Allows to combine builders as if they are only one.
		/// </summary>
		/// <param name="builder"></param>
		/// <param name="other"></param>
		/// <remarks>
		/// The intent here is to allow properties generators to create a set of properties and have
		/// them appended to the current builder. This allows to create meta-properties generators.
		/// </remarks>
		/// <returns></returns>
		public static IDynamicPropertyBuilder AppendBuilder(this IDynamicPropertyBuilder builder, Action<IDynamicPropertyBuilder> other)
		{
			// A null generator is accepted and leaves the builder unchanged, so optional
			// meta-property generators can be passed without checks.
			if (other != null)
			{
				other(builder);
			}

			return builder;
		}
	}
}
