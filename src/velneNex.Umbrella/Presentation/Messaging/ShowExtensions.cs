/*
 * Shows message dialogs through IAsyncMessagingService and turns the outcome into a button result
 * or a completion signal. Button overloads build one command per button; each records the pressed
 * button and then completes or cancels the view model's Controller, and ToResult later combines
 * that button with the dialog result. Command overloads wrap the caller's commands instead and
 * finish only after a command reports back or the dialog is canceled. ShowIfNecessary variants
 * first read a boolean setting and skip the dialog when it is true. After an Ok result they store
 * the don't-ask-again choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using CommonServiceLocator;
using velneNex.Umbrella.Client.Commands;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Commands;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Messaging.Show;
using velneNex.Umbrella.Services.Contract.Settings;
using velneNex.Umbrella.Services.Messaging;

namespace velneNex.Umbrella.Presentation.Messaging
{
	public static class ShowExtensions
	{
		/// <summary>
		/// Returns None when the setting suppressed the dialog, Canceled on cancel or when no
		/// button was recorded, and otherwise the Result of the pressed button.
		/// </summary>
		public static IAsyncValue<MessagingButtonResult> ShowIfNecessary<TSettingKey>(this IAsyncMessagingService service, IServiceLocator serviceLocator, string caption, string text, TSettingKey settingKey, ISettingsService<TSettingKey> settingsService, bool defaultDontShowAgain = false, params MessagingButton[] buttons)
		{
			// With a null or empty button list, a single Ok button is used so the dialog still
			// offers a way to close it.
			if (buttons.Safe().None())
			{
				buttons = new[] { MessagingButton.Ok };
			}

			// The button command writes this when it runs, and ToResult reads it only after the
			// dialog result arrives, so it holds the button that closed the dialog.
			MessagingButton selectedButton = null;

			var res = InnerShow(
				service,
				serviceLocator,
				caption,
				text,
				vm => vm.GetCommands(r => selectedButton = r, buttons),
				settingKey,
				settingsService,
				defaultDontShowAgain
			);
			return res.Select(r => ToResult(r, selectedButton));
		}

		/// <summary>
		/// Emits Unit once the dialog ends and, unless the dialog was skipped or canceled, once a
		/// wrapped command has signalled completion.
		/// </summary>
		public static IAsyncValue<Unit> ShowIfNecessary<TSettingKey>(this IAsyncMessagingService service, IServiceLocator serviceLocator, string caption, string text, TSettingKey settingKey, ISettingsService<TSettingKey> settingsService, bool defaultDontShowAgain = false, params MessagingCommand[] commands)
		{
			if (commands.Safe().None())
			{
				// With no commands this falls back to the button overload, which then supplies a
				// default Ok button, and the button result is dropped.
				return service.ShowIfNecessary(serviceLocator, caption, text, settingKey, settingsService, defaultDontShowAgain, new MessagingButton[0]).SelectValueUnit();
			}

			// Gets one value each time a decorated command reports completion; Zip pairs it with
			// the dialog result.
			var commandExecuted = new Subject<Unit>();
			var res = InnerShow(
				service,
				serviceLocator,
				caption,
				text,
				vm => vm.GetCommands(() => commandExecuted.OnNext(), commands),
				settingKey,
				settingsService,
				defaultDontShowAgain
			)
				.Do(result =>
				{
					// A null result means the setting suppressed the dialog, and Canceled means no
					// command ran. In both cases the signal is pushed here so that Zip still gets
					// its second value.
					if (result?.Equals(MessagingResult.Canceled) ?? true)
					{
						commandExecuted.OnNext();
					}
				})
				.SelectUnit()
				.Zip(commandExecuted)
				.Finally(() => commandExecuted.Dispose());

			return res.SelectValueUnit();
		}

		public static IAsyncValue<MessagingButtonResult> Show(this IAsyncMessagingService service, IServiceLocator serviceLocator, string caption, string text, params MessagingButton[] buttons)
		{
			if (buttons.Safe().None())
			{
				buttons = new[] { MessagingButton.Ok };
			}

			MessagingButton selectedButton = null;

			var res = service
				.ShowAsync(serviceLocator, () => new ShowViewModel(caption, text, vm => vm.GetCommands(r => selectedButton = r, buttons)))
				.Select(r => ToResult(r, selectedButton));
			return res;
		}

		/// <summary>
		/// Works like Show, except the caption and text are resource keys resolved by
		/// GlobalResourceShowViewModel.
		/// </summary>
		public static IAsyncValue<MessagingButtonResult> ShowFromGlobalResources(this IAsyncMessagingService service, IServiceLocator serviceLocator, string captionKey, string textKey, params MessagingButton[] buttons)
		{
			if (buttons.Safe().None())
			{
				buttons = new[] { MessagingButton.Ok };
			}

			MessagingButton selectedButton = null;

			var res = service
				.ShowAsync<ShowViewModel>(serviceLocator, () => new GlobalResourceShowViewModel(
					captionKey,
					textKey,
					vm => vm.GetCommands(r => selectedButton = r, buttons)
				))
				.Select(r => ToResult(r, selectedButton));
			return res;
		}

		public static IAsyncValue<Unit> Show(this IAsyncMessagingService service, IServiceLocator serviceLocator, string caption, string text, params MessagingCommand[] commands)
		{
			if (commands.Safe().None())
			{
				return service.Show(serviceLocator, caption, text, new MessagingButton[0]).SelectValueUnit();
			}

			var commandExecuted = new Subject<Unit>();
			var res = service
				.ShowAsync(serviceLocator, () => new ShowViewModel(caption, text, vm => vm.GetCommands(() => commandExecuted.OnNext(), commands)))
				.Do(result =>
				{
					// Canceled means no command ran, so the signal is pushed here to let Zip emit.
					if (result == MessagingResult.Canceled)
					{
						commandExecuted.OnNext();
					}
				})
				.SelectUnit()
				.Zip(commandExecuted);
			return res.SelectValueUnit();
		}

		/// <summary>
		/// Assigns the locator before the view model reaches the service, so the locator is set
		/// when the dialog is shown.
		/// </summary>
		public static IAsyncValue<MessagingResult> ShowAsync<TViewModel>(this IAsyncMessagingService service, TViewModel viewModel, IServiceLocator serviceLocator)
			where  TViewModel : ViewModelBase, IMessagingViewModel
		{
			viewModel.ServiceLocator = serviceLocator;
			return service.ShowAsync(viewModel);
		}

		/// <summary>
		/// The builder runs right away, inside this call, not inside the service.
		/// </summary>
		public static IAsyncValue<MessagingResult> ShowAsync<TViewModel>(this IAsyncMessagingService service, IServiceLocator serviceLocator, Func<TViewModel> viewModelBuilder)
			where  TViewModel : ViewModelBase, IMessagingViewModel
		{
			var vm = viewModelBuilder();
			vm.ServiceLocator = serviceLocator;
			return service.ShowAsync(vm);
		}

		/// <summary>
		/// Reads the bool? setting, defaulting to false, and yields null without showing anything
		/// when it is true. Otherwise it shows a ShowViewModel that offers the don't-ask-again
		/// option.
		/// </summary>
		private static IAsyncValue<MessagingResult?> InnerShow<TSettingKey>(IAsyncMessagingService service, IServiceLocator serviceLocator, string caption, string text, Func<ShowViewModel, IEnumerable<MessagingCommand>> commandsFactory, TSettingKey settingKey, ISettingsService<TSettingKey> settingsService, bool defaultDontShowAgain = false)
		{
			return settingsService
				.GetValue<bool?>(settingKey, () => false)
				.AsAsyncValue()
				.SelectValue(dontShowAgain =>
				{
					if (dontShowAgain == true)
					{
						return AsyncValue.Return((MessagingResult?)null, Schedulers.Default);
					}

					var vm = new ShowViewModel(caption, text, defaultDontShowAgain, commandsFactory);
					vm.ServiceLocator = serviceLocator;
					return service.ShowAsync(vm)
						.Select(r => (MessagingResult?)r)
						.SelectValue(r =>
						{
							// Non-Ok results return without touching the setting, so cancelling
							// never saves the checkbox value.
							if (r != MessagingResult.Ok)
							{
								return AsyncValue.Return(r, Schedulers.Default);
							}

							// The Ok result is mapped from the SetValue chain, so it is emitted
							// only after the DontAskAgain value has been stored under the same
							// key.
							return vm.DontAskAgain
								.GetValue()
								.SelectValue(v => settingsService.SetValue(settingKey, v))
								.Select(_ => r);
						})
						;
				});
		}

		/// <summary>
		/// Changes the caller's MessagingCommand objects in place, wrapping each Command in a
		/// CommandDecorator. One callback completes the controller when MessagingAction is Ok and
		/// cancels it otherwise; the other invokes commandCompleted. ToArray forces Do to run.
		/// </summary>
		private static MessagingCommand[] GetCommands(this ShowViewModel vm, Action commandCompleted, params MessagingCommand[] commands)
		{
			return commands
				.Do(c =>
					c.Command = new CommandDecorator(c.Command,
						_ =>
						{
							if (c.MessagingAction == MessagingResult.Ok)
							{
								vm.Controller.Complete();
							}
							else
							{
								vm.Controller.Cancel();
							}
						},
						_ => commandCompleted()))
				.ToArray();
		}

		/// <summary>
		/// Builds a new MessagingCommand for each button, with a command taken from the view
		/// model's CommandProvider and keyed by the button text.
		/// </summary>
		private static MessagingCommand[] GetCommands(this ShowViewModel vm, Action<MessagingButton> resultSelector, params MessagingButton[] buttons)
		{
			return buttons
				.Select(button => new MessagingCommand
				{
					Text = button.Text,
					Command = vm.CommandProvider().Get(button.Text, b => b
						.Execute(_ =>
						{
							// The button is recorded before Complete or Cancel is called, so it is
							// already stored when the dialog result gets mapped.
							resultSelector(button);
							if (button.MessagingAction == MessagingResult.Ok)
							{
								vm.Controller.Complete();
							}
							else
							{
								vm.Controller.Cancel();
							}
						}
						)
						.Error(e => vm.Log().Error("Command failed", e))
					),
					MessagingAction = button.MessagingAction
				})
				.ToArray()
				;
		}

		/// <summary>
		/// A Canceled dialog maps to Canceled whatever button was recorded. Ok with a recorded
		/// button whose Result is Ok gives Ok, and Ok with nothing recorded gives Canceled.
		/// </summary>
		private static MessagingButtonResult ToResult(MessagingResult messagingResult, MessagingButton selectedButton)
		{
			return messagingResult == MessagingResult.Canceled
				? MessagingButtonResult.Canceled
				: selectedButton?.Result ?? MessagingButtonResult.Canceled;
		}

		/// <summary>
		/// Null, which InnerShow returns when the dialog was skipped, becomes None; any other value
		/// goes through the overload above.
		/// </summary>
		private static MessagingButtonResult ToResult(MessagingResult? messagingResult, MessagingButton selectedButton)
		{
			return messagingResult == null
				? MessagingButtonResult.None
				: ToResult(messagingResult.Value, selectedButton);
		}
	}
}
