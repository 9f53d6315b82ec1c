/*
 * View model for a prompt dialog that asks the user for a string, with Ok and Cancel commands
 * driven by reactive dynamic properties. Value holds the entered text, Error the translated
 * message of the last failure, and IsExecuting the busy state. Ok optionally runs CompleteExecute
 * with the current value before closing through Ok(), and Cancel does the same with CancelExecute
 * and Cancel().
 */
using System;
using System.Globalization;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using velneNex.Umbrella.Client.Commands;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Services.Messaging;

namespace velneNex.Umbrella.Presentation.Messaging.Prompt
{
	public class PromptViewModel : ViewModelBase, IMessagingViewModel
	{

		public enum PromptType
		{
			Default,
			/// <summary>
			/// Input is an alias of Default, so both are 0, and Text, Password and Email follow as
			/// 1, 2 and 3.
			/// </summary>
			Input = Default,
			Text,
			Password,
			Email
		}
			

		/// <summary>
		/// These are public and settable after construction; the commands read them each time they
		/// run, so a delegate assigned later is still used.
		/// </summary>
		public Func<string, IAsyncValue<Unit>> CompleteExecute;
		public Func<string, IAsyncValue<Unit>> CancelExecute;
		public Func<Exception, CultureInfo, string> ErrorTranslator;

		public PromptViewModel(
			string defaultValue = null,
			Func<string, IAsyncValue<bool>> canExecuteOk = null,
			Func<string, IAsyncValue<Unit>> completeExecute = null,
			Func<string, IAsyncValue<Unit>> cancelExecute = null,
			Func<Exception, CultureInfo, string> errorTranslator = null)
		{
			Build(b => b.Properties(pb => pb
				.Attach(Value, () => defaultValue)
				.Attach(Error, () => (string)null)));

			CompleteExecute = completeExecute;
			CancelExecute = cancelExecute;
			// Without a translator, the exception's Message is shown unchanged.
			ErrorTranslator = errorTranslator ?? ((ex, culture) => ex.Message);

			DeclareOk(canExecuteOk);
			DeclareCancel();

			OkText = "OK";
			CancelText = "Cancel";
		}

		#region Properties

		public PromptType Type { get; set; }

		public string Caption { get; set; }

		public string Text { get; set; }

		public string OkText { get; set; }

		public string CancelText { get; set; }

		public IMessagingController Controller { get; set; }

		public IDynamicProperty<string> Value { get { return this.GetProperty<string>("Value"); } }

		public IDynamicProperty<string> Error { get { return this.GetProperty<string>("Error"); } }

		public IDynamicProperty<bool> IsExecuting { get { return this.GetProperty<bool>("IsExecuting"); } }

		#endregion

		#region Commands

		/// <summary>
		/// Without canExecuteOk, Ok is enabled only for non-empty text: "abc" gives true, while ""
		/// or null give false, and the empty start value keeps Ok disabled until a value arrives.
		/// </summary>
		private void DeclareOk(Func<string, IAsyncValue<bool>> canExecuteOk)
		{
			// Appending an empty string to the Value sequence means that, if it completes without
			// emitting, the following steps still receive an empty string.
			this.DeclareCommand(
				"Ok",
				b => b
					.Execute(_ =>
						CompleteExecute != null
							? Value.Value
								.Concat(Observable.Return(string.Empty, Schedulers.Default))
								.Do(__ =>
								{
									// Clears the previous error and marks the prompt busy before
									// CompleteExecute starts.
									Error.Value.OnNext(null);
									IsExecuting.Value.OnNext(true);
								})
								.AsAsyncValue()
								.SelectValue(v => CompleteExecute != null ? CompleteExecute(v) : AsyncValue.ReturnUnit(Scheduler.Immediate))
								.SelectValue(__ => this.Ok())
								.ProcessingState(IsExecuting.Value) // Note: We always resume to the UI thread, without any use of SelectOn().
							: this.Ok().ProcessingState(IsExecuting.Value))
					.Error(err =>
					{
						// Failures from CompleteExecute or Ok show the message translated for the
						// current culture, clear the busy flag and are logged.
						Error.Value.OnNext(ErrorTranslator(err, CultureInfo.CurrentCulture));
						IsExecuting.Value.OnNext(false);
						this.Log().Error("Error while completing prompt", err);
					})
					.CanExecute(
						Value
							.Value
							.StartWith(ThreadPoolScheduler, string.Empty) // Prevent check of empty value provoked by dispatcher
							.SelectMany(value =>
								canExecuteOk != null
									? canExecuteOk(value)
									: AsyncValue.Return(!string.IsNullOrEmpty(value), Schedulers.Default))));
		}

		private void DeclareCancel()
		{
			// Clears any earlier error before CancelExecute runs; without CancelExecute the prompt
			// closes through Cancel() directly.
			this.DeclareCommand(
				"Cancel",
				b => b
					.Execute(_ =>
						CancelExecute != null
							? Value.Value
								.Do(__ => Error.Value.OnNext(null))
								.AsAsyncValue()
								.SelectValue(v => CancelExecute != null ? CancelExecute(v) : AsyncValue.ReturnUnit(Scheduler.Immediate))
								.SelectValue(__ => this.Cancel())
								.ProcessingState(IsExecuting.Value) // Note: We always resume to the UI thread, without any use of SelectOn().
							: this.Cancel().ProcessingState(IsExecuting.Value))
					.Error(err =>
					{
						Error.Value.OnNext(ErrorTranslator(err, CultureInfo.CurrentCulture));
						this.Log().Error("Error while cancelling prompt", err);
					}));
		}

		#endregion
	}
}
