/*
 * Fluent extension methods that fill in an IShareSourceContractBuilder: they store a view model,
 * an enabled signal, an inactive text and a package-building action on the builder, and register
 * data providers keyed by a data format name. Each overload that takes an IAsyncValue casts it to
 * an Rx observable and turns it into a cancellable task, so both callback styles end up as a
 * function from a CancellationToken to a Task. The format-specific helpers pick a
 * StandardDataFormats name and forward to SetAsyncProvider. Every method except the generic
 * SetAsyncProvider returns the builder, so calls can be chained.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella;
using velneNex.Umbrella.Presentation.Light;
using Windows.ApplicationModel.DataTransfer;
using Windows.Storage;
using Windows.Storage.Streams;
using System.Reactive;
using System.Reactive.Threading.Tasks;

namespace velneNex.Umbrella.WinRT.Utilities.Services.Share
{
    public static class ShareSourceContractBuilderExtensions
    {
        public static IShareSourceContractBuilder ViewModel(this IShareSourceContractBuilder builder, ViewModelBase model)
        {
            builder.ViewModelInstance = model;
            return builder;
        }
        public static IShareSourceContractBuilder Enabled(this IShareSourceContractBuilder builder, IObservable<bool> isEnabled)
        {
            // The observable is only stored here, not subscribed, so whatever reads IsEnabled
            // decides when its values take effect.
            builder.IsEnabled = isEnabled;
			return builder;
        }
		public static IShareSourceContractBuilder Share(this IShareSourceContractBuilder builder, Func<CancellationToken, IShareDataPackage, Task> shareAction)
        {
            builder.PackageBuilderAction = shareAction;
			return builder;
        }
		public static IShareSourceContractBuilder Share(this IShareSourceContractBuilder builder, Func<IShareDataPackage, IAsyncValue<Unit>> shareAction)
        {
            // The IAsyncValue is cast to IObservable<Unit>, and ToTask(ct) gives a task that
            // completes when the sequence completes, faults with InvalidOperationException if it
            // ends without a value, and is cancelled when ct fires; only completion matters here,
            // since the value is Unit.
            builder.PackageBuilderAction = (ct, p) => ((IObservable<Unit>)shareAction(p)).ToTask(ct);
			return builder;
        }
        /// <summary>
        /// Registers the typed provider by awaiting it inside a new async lambda under dataType,
        /// passing the token through unchanged; it returns void, so the typed helpers below return
        /// the builder themselves.
        /// </summary>
        public static void SetAsyncProvider<T>(this IShareSourceContractBuilder builder, string dataType, Func<CancellationToken, Task<T>> provider)
        {
            builder.SetAsyncProvider(dataType, async ct => await provider(ct));
        }
        public static IShareSourceContractBuilder SetAsyncProvider(this IShareSourceContractBuilder builder, string dataType, Func<IAsyncValue<object>> shareAction)
        {
            // The explicit cast relies on IObservable being covariant, so a provider returning an
            // IAsyncValue<Uri> or IAsyncValue<string> also passes; the task takes the last value
            // the sequence produces.
            builder.SetAsyncProvider(dataType, ct => ((IObservable<object>)shareAction()).ToTask(ct));
			return builder;
        }
        public static IShareSourceContractBuilder SetAsyncProvider(this IShareSourceContractBuilder builder, ShareDataType type, Func<IAsyncValue<object>> shareAction)
        {
            // ToSystemValue maps the enum to its format string before the string overload
            // registers the provider.
            SetAsyncProvider(
                builder, 
                type.ToSystemValue(),
                shareAction);
			return builder;
        }


		/// <summary>
		/// There is no separate URI format, so a URI is shared as a web link.
		/// </summary>
		public static IShareSourceContractBuilder ShareUri(this IShareSourceContractBuilder builder, Func<IAsyncValue<Uri>> shareAction)
        {
            return builder.ShareWebLink(shareAction);
        }
        /// <summary>
        /// Forwards to the task-based ShareWebLink, so it ends up under
        /// StandardDataFormats.WebLink.
        /// </summary>
        public static IShareSourceContractBuilder ShareUri(this IShareSourceContractBuilder builder, Func<CancellationToken, Task<Uri>> shareAction)
        {
            return builder.ShareWebLink(shareAction);

        }

		public static IShareSourceContractBuilder ShareApplicationLink(this IShareSourceContractBuilder builder, Func<CancellationToken, Task<Uri>> shareAction)
        {
            // T is inferred as Uri, so the call goes through the generic SetAsyncProvider.
            builder.SetAsyncProvider(StandardDataFormats.ApplicationLink, shareAction);
			return builder;
        }

        public static IShareSourceContractBuilder ShareApplicationLink(this IShareSourceContractBuilder builder, Func<IAsyncValue<Uri>> shareAction)
        {
            builder.SetAsyncProvider(StandardDataFormats.ApplicationLink, shareAction);
			return builder;
        }

		public static IShareSourceContractBuilder ShareWebLink(this IShareSourceContractBuilder builder, Func<CancellationToken, Task<Uri>> shareAction)
        {
            builder.SetAsyncProvider(StandardDataFormats.WebLink, shareAction);
			return builder;
        }

        public static IShareSourceContractBuilder ShareWebLink(this IShareSourceContractBuilder builder, Func<IAsyncValue<Uri>> shareAction)
        {
            builder.SetAsyncProvider(StandardDataFormats.WebLink, shareAction);
			return builder;
        }

		public static IShareSourceContractBuilder ShareBitmap(this IShareSourceContractBuilder builder, Func<IAsyncValue<IRandomAccessStreamReference>> shareAction)
        {
            builder.SetAsyncProvider(StandardDataFormats.Bitmap, shareAction);
			return builder;
        }

		public static IShareSourceContractBuilder ShareBitmap(this IShareSourceContractBuilder builder, Func<CancellationToken, Task<IRandomAccessStreamReference>> shareAction)
        {
            builder.SetAsyncProvider(StandardDataFormats.Bitmap, shareAction);
			return builder;
        }

        public static IShareSourceContractBuilder ShareFile(this IShareSourceContractBuilder builder, Func<IAsyncValue<IEnumerable<IStorageItem>>> shareAction)
        {
            // A whole sequence of storage items is registered under the single StorageItems
            // format, so several files can go out in one share.
            builder.SetAsyncProvider(StandardDataFormats.StorageItems, shareAction);
			return builder;
        }

		public static IShareSourceContractBuilder ShareFile(this IShareSourceContractBuilder builder, Func<CancellationToken, Task<IEnumerable<IStorageItem>>> shareAction)
        {
            builder.SetAsyncProvider(StandardDataFormats.StorageItems, shareAction);
			return builder;
        }
        public static IShareSourceContractBuilder ShareText(this IShareSourceContractBuilder builder, Func<IAsyncValue<string>> shareAction)
        {
            builder.SetAsyncProvider(StandardDataFormats.Text, shareAction);
            return builder;
        }

        public static IShareSourceContractBuilder ShareText(this IShareSourceContractBuilder builder, Func<CancellationToken, Task<string>> shareAction)
        {
            builder.SetAsyncProvider(StandardDataFormats.Text, shareAction);
			return builder;
        }


        public static IShareSourceContractBuilder ShareHtml(this IShareSourceContractBuilder builder, Func<IAsyncValue<string>> shareAction)
        {
            builder.SetAsyncProvider(StandardDataFormats.Html, shareAction);
			return builder;
        }

        public static IShareSourceContractBuilder ShareHtml(this IShareSourceContractBuilder builder, Func<CancellationToken, Task<string>> shareAction)
        {
            builder.SetAsyncProvider(StandardDataFormats.Html, shareAction);
            return builder;
        }

        public static IShareSourceContractBuilder InnactiveText(this IShareSourceContractBuilder builder, string innactiveText)
        {
            // Stored as given, with no check for null or empty text.
            builder.InnactiveText = innactiveText;
            return builder;
        }
    }
}
