// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Windows.ApplicationModel.DataTransfer
{
	/// <summary>A request to a data provider for the data of one format.</summary>
	public sealed class DataProviderRequest
	{
		private readonly List<Deferral> _deferrals = new List<Deferral>();
		private readonly TaskCompletionSource<object> _data = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);

		internal DataProviderRequest(string formatId, DateTimeOffset deadline)
		{
			FormatId = formatId;
			Deadline = deadline;
		}

		public string FormatId { get; }

		public DateTimeOffset Deadline { get; }

		public void SetData(object value) => _data.TrySetResult(value);

		public DataProviderDeferral GetDeferral()
		{
			var deferral = new Deferral();
			lock (_deferrals) _deferrals.Add(deferral);
			return new DataProviderDeferral(deferral);
		}

		/// <summary>The data set, once the handler has returned and its deferrals are complete; null if none was set.</summary>
		internal async Task<object> WaitAsync()
		{
			Task[] deferrals;
			lock (_deferrals) deferrals = _deferrals.ConvertAll(d => d.Completed).ToArray();
			await Task.WhenAll(deferrals).ConfigureAwait(false);
			_data.TrySetResult(null);
			return await _data.Task.ConfigureAwait(false);
		}
	}
}
