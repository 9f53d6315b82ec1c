/*
 * Gives behaviors a shared attach lifecycle. AttachTo checks the element's type, stores it as
 * AssociatedObject with a dispatcher scheduler, and wraps the subclass's Attach result in a
 * composite disposable that it returns to the caller. ReAttach later empties that same composite
 * and reruns Attach, so the caller's disposable also owns every later attachment.
 */
using velneNex.Umbrella.Extensions;
using System;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Behaviors
{
	/// <summary>
	/// Base class for any Behavior.
	/// This implementation provides some utilities for re-attachment of the behavior.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public abstract class BehaviorBase<T>
		: FrameworkElement, IBehavior
		where T : FrameworkElement
	{
		private CompositeDisposable _currentSubscription;

		protected abstract IDisposable Attach();

		IDisposable IBehavior.AttachTo(FrameworkElement associatedObject)
		{
			DispatcherScheduler = new CoreDispatcherScheduler(associatedObject.Dispatcher).AsSafe();

			// On a type mismatch only an error is logged and an empty disposable is returned, so
			// AssociatedObject keeps its previous value.
			if (associatedObject != null && !(associatedObject is T))
			{
				this.Log().Error("Associated object is of type " + associatedObject.GetType().FullName + " but should be " + typeof(T).FullName);
				return Disposable.Empty;
			}

			AssociatedObject = (T)associatedObject;

			// A null from Attach becomes an empty disposable, so a subclass may return null when
			// it has nothing to undo.
			_currentSubscription = new CompositeDisposable(Attach() ?? Disposable.Empty);

			return _currentSubscription;
		}

		protected T AssociatedObject { get; private set; }

		protected IScheduler DispatcherScheduler { get; private set; }

		public void ReAttach()
		{
			if (_currentSubscription != null && !_currentSubscription.IsDisposed)
			{
				_currentSubscription.Clear();
				// Clear disposes the previous attachment. The scheduled work is itself added to
				// the composite, so disposing the composite before the dispatcher runs also
				// cancels the pending Attach.
				DispatcherScheduler.Schedule(() => Attach().DisposeWith(_currentSubscription))
					.DisposeWith(_currentSubscription);
			}
		}

		protected static void ReAttachOnValueChanged(
			DependencyObject src,
			DependencyPropertyChangedEventArgs evt)
		{
			src.Maybe<BehaviorBase<T>>(b => b.ReAttach());
		}
	}

	public abstract class AutoDisposableLoadBehaviorBase<T>
		: BehaviorBase<T>
		where T : FrameworkElement
	{

	}
}
