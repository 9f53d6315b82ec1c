/*
 * Collects one share source's configuration: the view model, an enabled stream, an inactive text,
 * the package action and per-format async providers. The share service reads all of these when a
 * data request arrives.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Presentation.Light;
using Windows.ApplicationModel.DataTransfer;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace velneNex.Umbrella.WinRT.Utilities.Services.Share
{
	internal class ShareSourceContractBuilder : IShareSourceContractBuilder
	{
		/// <summary>
		/// Keyed by data format identifier; the service registers each entry as a deferred
		/// provider.
		/// </summary>
		IDictionary<string, Func<CancellationToken, Task<object>>> _asyncProviders =
			 new Dictionary<string, Func<CancellationToken, Task<object>>>();

		public ShareSourceContractBuilder()
		{
			// The default stream emits a single true on Schedulers.Default and completes, so a
			// source is enabled unless the caller replaces this stream.
			IsEnabled =
				Observable.Return(true, Schedulers.Default);
		}

		#region IShareSourceContractBuilder Members

		public ViewModelBase ViewModelInstance { get; set; }
		public IObservable<bool> IsEnabled { get; set; }

		public string InnactiveText { get; set; }

		#endregion

		/// <summary>
		/// Required; Register throws InvalidOperationException when it is still null after
		/// configuration.
		/// </summary>
		public Func<CancellationToken, IShareDataPackage, Task> PackageBuilderAction { get; set; }

		internal IEnumerable<KeyValuePair<string, Func<CancellationToken, Task<object>>>> AsyncProviders
		{
			get { return _asyncProviders; }
		}

		/// <summary>
		/// Setting the same dataType twice replaces the earlier provider, so the last one wins.
		/// </summary>
		public void SetAsyncProvider(string dataType, Func<CancellationToken, Task<object>> provider)
		{
			_asyncProviders[dataType] = provider;
		}
	}
}
