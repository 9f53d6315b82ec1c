using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Controls
{
	/// <summary>
	/// Presents an asynchronously loaded value (its <see cref="DataSource"/>, an
	/// <see cref="IAsyncValueViewModel"/>): it follows the state of the value and shows the
	/// template of that state (waiting, refreshing, value, empty or error), and goes to the
	/// visual state of the same name.
	/// </summary>
	public partial class AsyncValuePresenter : ContentControl
	{
		private readonly SerialDisposable _dataSourceSubscription = new SerialDisposable();

		public AsyncValuePresenter()
		{
			Unloaded += (snd, e) => _dataSourceSubscription.Disposable = null;
			Loaded += (snd, e) => Subscribe(DataSource as IAsyncValueViewModel);
		}

		protected override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			UpdateCommonStates();
		}

		private void OnDataSourceChanged(DependencyPropertyChangedEventArgs e)
		{
			LastValue = null;
			LastError = null;
			DataState = AsyncValueDataState.NotSet;

			Subscribe(e.NewValue as IAsyncValueViewModel);
		}

		/// <summary>
		/// Follows the full state of the value, on the dispatcher of this presenter.
		/// </summary>
		private void Subscribe(IAsyncValueViewModel dataSource)
		{
			if (dataSource == null)
			{
				_dataSourceSubscription.Disposable = null;
				return;
			}

			_dataSourceSubscription.Disposable = dataSource
				.FullState
				.ObserveOn(this.GetDispatcherScheduler(BindingPriority))
				.Subscribe(
					OnStateChanged,
					e => this.Log().Error("Observing the state of the value failed.", e));

			dataSource.ViewInitialized();
		}

		private void OnStateChanged(AsyncValueState state)
		{
			if (state == null)
			{
				return;
			}

			if (state.ValueContext != null)
			{
				LastValue = state.ValueContext.Value;
			}

			if (state.State == AsyncValueDataState.Error)
			{
				LastError = state.Error;
			}

			DataState = state.State;
		}

		/// <summary>
		/// Shows the template of the current state and goes to its visual state.
		/// </summary>
		private void UpdateCommonStates()
		{
			var state = DataState;

			switch (state)
			{
				case AsyncValueDataState.ValuePresent:
					ShowValue();
					break;

				case AsyncValueDataState.Refreshing:
					if (UseRefreshingState)
					{
						Show(RefreshingTemplate, RefreshingMessage);
					}
					else
					{
						ShowValue();
					}
					break;

				case AsyncValueDataState.Empty:
					Show(EmptyTemplate, EmptyMessage);
					break;

				case AsyncValueDataState.Error:
					Show(ErrorTemplateSelector?.SelectTemplate(LastError, this) ?? ErrorTemplate, (object)ErrorMessage ?? LastError);
					break;

				case AsyncValueDataState.Waiting:
					Show(WaitingTemplate, WaitingMessage);
					break;

				default:
					// Not loaded yet: the waiting template only when asked for.
					if (ShowLoadingOnInit)
					{
						Show(WaitingTemplate, WaitingMessage);
					}
					else
					{
						Show(null, null);
					}
					break;
			}

			VisualStateManager.GoToState(this, state.ToString(), !IsAnimationDisabled);
		}

		private void ShowValue()
		{
			var value = LastValue;
			var template = ValueTemplateSelector?.SelectTemplate(value, this) ?? ValueTemplate;

			// The value template is kept when the value changes, unless it may not be reused.
			if (!CanReuseValueTemplateOnDataChanged || ContentTemplate != template)
			{
				ContentTemplate = template;
			}

			Content = value;
		}

		private void Show(DataTemplate template, object content)
		{
			ContentTemplate = template;
			Content = content;
		}
	}
}
