/*
 * Acts as both observer and observable for property-change notifications by forwarding each
 * OnNext, OnError and OnCompleted to a private Subject, so code that pushes through it as an
 * IObserver reaches every subscriber. The observer methods are explicit, so pushing needs a cast
 * to the interface.
 */
using System;
using System.Reactive.Linq;

using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Views
{
	[Legacy("NV0112")]
	public class DependencyPropertyObserver<T> : IObserver<DependencyPropertyChanged<T>>, IObservable<DependencyPropertyChanged<T>>
	{
		void IObserver<DependencyPropertyChanged<T>>.OnNext(DependencyPropertyChanged<T> value)
		{
			_subject.OnNext(value);
		}

		void IObserver<DependencyPropertyChanged<T>>.OnError(Exception exception)
		{
			_subject.OnError(exception);
		}

		void IObserver<DependencyPropertyChanged<T>>.OnCompleted()
		{
			_subject.OnCompleted();
		}

		public IDisposable Subscribe(IObserver<DependencyPropertyChanged<T>> observer)
		{
			return _subject.Subscribe(observer);
		}

		private readonly System.Reactive.Subjects.Subject<DependencyPropertyChanged<T>> _subject = new System.Reactive.Subjects.Subject<DependencyPropertyChanged<T>>();
	}
}
