using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Navigation.Pickers;

namespace Solridex.Presentation.Services
{
	/// <summary>
	/// Picks a value through a view activity: each picked type is registered with the activity
	/// that picks it, which hands the value back by completing its context
	/// (<c>this.GetActivity().Context.Complete(ct, value)</c>). Stopping the activity, or
	/// completing it with another type, is a cancellation.
	/// </summary>
	public class ViewActivityPickerService : IPickerService
	{
		private const string EntityParameterName = "Entity";

		private readonly Func<IViewActivitiesController> _controller;
		private readonly ConcurrentDictionary<Type, string> _activities = new ConcurrentDictionary<Type, string>();

		private PickerController _current;

		public ViewActivityPickerService(Func<IViewActivitiesController> controller)
		{
			_controller = controller;
		}

		/// <summary>
		/// Registers the activity that picks <typeparamref name="TValue"/>; a later registration of
		/// the same type replaces it.
		/// </summary>
		public ViewActivityPickerService Register<TValue>(string activityName)
		{
			_activities[typeof(TValue)] = activityName;
			return this;
		}

		/// <summary>
		/// The picker activity running now; null when no picker runs.
		/// </summary>
		public IPickerController CurrentController
		{
			get
			{
				return _current;
			}
		}

		public bool HasCurrentController => _current != null;

		public Task<TValue> Pick<TValue>(
			CancellationToken ct,
			Func<CancellationToken, TValue, Task> selectionAction = null,
			Func<CancellationToken, Task> cancelationAction = null,
			object firstNavigationEntity = null,
			KeyValuePair<string, string>[] firstNavigationParameters = null)
		{
			var parameters = firstNavigationParameters
				.Safe()
				.Select(p => new KeyValuePair<string, object>(p.Key, p.Value))
				.ToList();

			// A single named parameter may come in the entity's place; anything else is the entity.
			if (firstNavigationEntity is KeyValuePair<string, object>)
			{
				parameters.Add((KeyValuePair<string, object>)firstNavigationEntity);
			}
			else if (firstNavigationEntity != null)
			{
				parameters.Add(new KeyValuePair<string, object>(EntityParameterName, firstNavigationEntity));
			}

			return Pick(ct, selectionAction, cancelationAction, parameters.ToArray());
		}

		public async Task<TValue> Pick<TValue>(
			CancellationToken ct,
			Func<CancellationToken, TValue, Task> selectionAction = null,
			Func<CancellationToken, Task> cancelationAction = null,
			KeyValuePair<string, object>[] parameters = null)
		{
			string activityName;
			if (!_activities.TryGetValue(typeof(TValue), out activityName))
			{
				throw new InvalidOperationException("No picker activity is registered for {0}.".InvariantCultureFormat(typeof(TValue).Name));
			}

			var arguments = new Dictionary<string, object>();
			foreach (var parameter in parameters.Safe())
			{
				arguments[parameter.Key] = parameter.Value;
			}

			var instance = await _controller().Start(ct, new ViewActivityRequest(activityName, arguments));

			// No instance: a prerequisite of the picker did not let it start.
			object result = null;
			if (instance != null)
			{
				var controller = new PickerController(instance);
				_current = controller;
				try
				{
					result = await instance.Context.Completion.GetResult(ct);
				}
				catch (TaskCanceledException)
				{
					// Stopped without a choice.
				}
				finally
				{
					Interlocked.CompareExchange(ref _current, null, controller);
				}
			}

			if (result is TValue)
			{
				var value = (TValue)result;

				if (selectionAction != null)
				{
					await selectionAction(ct, value);
				}

				return value;
			}

			if (cancelationAction != null)
			{
				await cancelationAction(ct);
			}

			return default(TValue);
		}
	
		/// <summary>
		/// Ends the running picker activity: completing hands the value back to the caller,
		/// cancelling stops the activity.
		/// </summary>
		private sealed class PickerController : IPickerController
		{
			private readonly IViewActivityInstance _instance;

			public PickerController(IViewActivityInstance instance)
			{
				_instance = instance;
			}

			public Task Complete(CancellationToken ct, object selectedValue)
			{
				return _instance.Context.Complete(ct, selectedValue);
			}

			public Task Cancel(CancellationToken ct)
			{
				return _instance.Stop(ct);
			}
		}
	}
}
