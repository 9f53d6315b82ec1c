/*
 * Lets a caller await a pick: Complete or Cancel awaits an optional callback, then resolves
 * PickedValue with the selection or default(TValue).
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Presentation.Navigation.Pickers
{
	internal class PickerController<TValue> : IPickerController
	{
		private readonly Func<CancellationToken, TValue, Task> _selectionAction;
		private readonly Func<CancellationToken, Task> _cancelationAction;
		
		/// <summary>
		/// SetResult throws on a second call, so only one Complete or Cancel may finish per
		/// controller.
		/// </summary>
		private readonly TaskCompletionSource<TValue> _pickedValue = new TaskCompletionSource<TValue>();

		public PickerController(Func<CancellationToken, TValue, Task> selectionAction = null, Func<CancellationToken, Task> cancelationAction = null)
		{
			_selectionAction = selectionAction;
			_cancelationAction = cancelationAction;
		}

		public Task<TValue> PickedValue { get { return _pickedValue.Task; } }

		public async Task Complete(CancellationToken ct, object selectedValue)
		{
			// The cast throws if selectedValue isn't a TValue; if the selection action throws,
			// PickedValue stays pending.
			var typedValue = (TValue)selectedValue;
			if(_selectionAction != null)
				await _selectionAction(ct, typedValue);
			InnerComplete(typedValue);
		}

		private void InnerComplete(TValue selectedValue)
		{
			_pickedValue.SetResult(selectedValue);
		}

		public async Task Cancel(CancellationToken ct)
		{
			if(_cancelationAction != null)
				await _cancelationAction(ct);
			InnerCancel();
		}

		private void InnerCancel()
		{
			// Cancel resolves rather than faults, so awaiters get default(TValue), such as null or
			// 0.
			_pickedValue.SetResult(default(TValue));
		}
	}
}
