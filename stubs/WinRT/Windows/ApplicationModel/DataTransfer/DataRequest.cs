// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Windows.ApplicationModel.DataTransfer
{
	/// <summary>The system's request to the app for data to share: fill <see cref="Data"/>, or fail with a message.</summary>
	public sealed class DataRequest
	{
		private readonly List<Deferral> _deferrals = new List<Deferral>();

		internal DataRequest(DateTimeOffset deadline)
		{
			Deadline = deadline;
		}

		public DataPackage Data { get; set; } = new DataPackage();

		public DateTimeOffset Deadline { get; }

		/// <summary>The message shown to the user instead of sharing, when the app failed the request.</summary>
		internal string FailureText { get; private set; }

		public void FailWithDisplayText(string value) => FailureText = value ?? string.Empty;

		public DataRequestDeferral GetDeferral()
		{
			var deferral = new Deferral();
			lock (_deferrals) _deferrals.Add(deferral);
			return new DataRequestDeferral(deferral);
		}

		internal Task WaitForDeferralsAsync()
		{
			lock (_deferrals) return Task.WhenAll(_deferrals.ConvertAll(d => d.Completed));
		}
	}
}
