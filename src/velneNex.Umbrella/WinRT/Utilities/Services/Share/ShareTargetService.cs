#if WINDOWS_STORE || WINDOWS_PHONE_APP
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Observables;
using Windows.ApplicationModel.DataTransfer;
using Windows.ApplicationModel.DataTransfer.ShareTarget;
using Windows.Storage;
using Windows.Storage.Streams;
using velneNex.Umbrella.Patterns;

namespace velneNex.Umbrella.WinRT.Utilities.Services.Share
{
    public class ShareTargetService : IShareTargetService
    {
        private class LongSharingOperation : IDisposableObserver<Unit>
        {
            private readonly ShareTargetService _service;
            private readonly Func<Exception, string> _userFriendlyErrorMessageFactory;
            private readonly IDisposable _preload;
            private int _shouldReportBackgroundTransfer;
            private int _shouldReportStarted;
            private int _isDisposed;

            public LongSharingOperation(ShareTargetService service, Func<Exception, string> userFriendlyErrorMessageFactory, LongSharingObserverOptions options)
            {
                _service = service;
                _userFriendlyErrorMessageFactory = userFriendlyErrorMessageFactory;
                _shouldReportBackgroundTransfer = ((options & LongSharingObserverOptions.IsBackgroundTransferOperation) == LongSharingObserverOptions.IsBackgroundTransferOperation) ? 0 : 1;
                if ((options & LongSharingObserverOptions.DeferLongSharingStartReport) == LongSharingObserverOptions.DeferLongSharingStartReport)
                {
                    _shouldReportStarted = 0;
                }
                else
                {
                    _shouldReportStarted = 1;
                    _service._shareOperation.ReportStarted();
                }

                _preload = _service.Preload();
            }

            public void Dispose()
            {
                OnCompleted();
            }

            public void OnCompleted()
            {
                if (Interlocked.Exchange(ref _isDisposed, 1) == 0)
                {
                    _service._shareOperation.ReportCompleted();
                    _preload.SafeDispose();
                }
            }

            public void OnError(Exception error)
            {
                if (Interlocked.Exchange(ref _isDisposed, 1) == 0)
                {
                    _service._shareOperation.ReportError(_userFriendlyErrorMessageFactory.SelectOrDefault(factory => factory(error)) ?? _service.DefaultSharingIssueMessage);
                    _preload.SafeDispose();
                }
            }

            public void OnNext(Unit value)
            {
                if (_isDisposed > 0)
                    return;

                if (Interlocked.Exchange(ref _shouldReportStarted, 1) == 0)
                {
                    _service._shareOperation.ReportStarted();
                }

                if (Interlocked.Exchange(ref _shouldReportBackgroundTransfer, 1) == 0)
                {
                    _service._shareOperation.ReportSubmittedBackgroundTask();
                }
            }
        }

        private readonly ShareOperation _shareOperation;
        private readonly bool _preloadDataForLongSharingOperation;

        private readonly Lazy<IAsyncValue<IEnumerable<IStorageItem>>> _sharedItems;
        private readonly Lazy<IAsyncValue<string>> _sharedText;
        private readonly Lazy<IAsyncValue<Uri>> _sharedUri;
        private readonly Lazy<IAsyncValue<RandomAccessStreamReference>> _sharedBitmap;
        private readonly Lazy<IAsyncValue<string>> _sharedRichText;

        public ShareTargetService(ShareOperation shareOperation, bool preloadDataForLongSharingOperation = true)
        {
            _shareOperation = shareOperation;
            _preloadDataForLongSharingOperation = preloadDataForLongSharingOperation;

            _sharedItems = new Lazy<IAsyncValue<IEnumerable<IStorageItem>>>(BuildSharedItems, true);
            _sharedText = new Lazy<IAsyncValue<string>>(BuildSharedText, true);
            _sharedBitmap = new Lazy<IAsyncValue<RandomAccessStreamReference>>(BuildSharedBitmap, true);
            _sharedRichText = new Lazy<IAsyncValue<string>>(BuildSharedRichText, true);
            _sharedUri = new Lazy<IAsyncValue<Uri>>(BuildSharedUri, true);
        }

        #region ISharingService Members
        private string _defaultSharingIssueMessage = "An error occured";
        public string DefaultSharingIssueMessage
        {
            get
            {
                return _defaultSharingIssueMessage;
            }
            set
            {
                _defaultSharingIssueMessage = value;
            }
        }
        #endregion

        #region ISharingOperationResult Members
        public IAsyncValue<IEnumerable<IStorageItem>> SharedItems
        {
            get
            {
                return _sharedItems.Value;
            }
        }

        private IAsyncValue<IEnumerable<IStorageItem>> BuildSharedItems()
        {
            if (_shareOperation.Data.Contains(StandardDataFormats.StorageItems))
            {
                return new ReplayAsyncValue<IEnumerable<IStorageItem>>(Schedulers.Default, AsyncValue.FromAsync(() => _shareOperation.Data.GetStorageItemsAsync().AsTask(), Schedulers.Default));
            }

            return null;
        }

        public IAsyncValue<string> SharedText
        {
            get
            {
                return _sharedText.Value;
            }
        }

        private IAsyncValue<string> BuildSharedText()
        {
            if (_shareOperation.Data.Contains(StandardDataFormats.Text))
            {
                return new ReplayAsyncValue<string>(Schedulers.Default, AsyncValue.FromAsync(() => _shareOperation.Data.GetTextAsync().AsTask(), Schedulers.Default));
            }

            return null;
        }

        public IAsyncValue<Uri> SharedUri
        {
            get
            {
                return _sharedUri.Value;
            }
        }

        private IAsyncValue<Uri> BuildSharedUri()
        {
            if (_shareOperation.Data.Contains(StandardDataFormats.Uri))
            {
                return new ReplayAsyncValue<Uri>(Schedulers.Default, AsyncValue.FromAsync(() => _shareOperation.Data.GetUriAsync().AsTask(), Schedulers.Default));
            }

            return null;
        }

        public IAsyncValue<RandomAccessStreamReference> SharedBitmap
        {
            get
            {
                return _sharedBitmap.Value;
            }
        }

        private IAsyncValue<RandomAccessStreamReference> BuildSharedBitmap()
        {
            if (_shareOperation.Data.Contains(StandardDataFormats.Bitmap))
            {
                return new ReplayAsyncValue<RandomAccessStreamReference>(Schedulers.Default, AsyncValue.FromAsync(() => _shareOperation.Data.GetBitmapAsync().AsTask(), Schedulers.Default));
            }

            return null;
        }

        public IAsyncValue<string> SharedRichText
        {
            get
            {
                return _sharedRichText.Value;
            }
        }

        private IAsyncValue<string> BuildSharedRichText()
        {
            if (_shareOperation.Data.Contains(StandardDataFormats.Rtf))
            {
                return new ReplayAsyncValue<string>(Schedulers.Default, AsyncValue.FromAsync(() => _shareOperation.Data.GetRtfAsync().AsTask(), Schedulers.Default));
            }

            return null;
        }
        #endregion

        #region ILongSharingOperation Members
        public IDisposableObserver<Unit> GetLongSharingOperationObserver(Func<Exception, string> userFriendlyErrorMessageFactory, LongSharingObserverOptions options)
        {
            return new LongSharingOperation(this, userFriendlyErrorMessageFactory, options);
        }
        #endregion

        private IDisposable Preload()
        {
            if (_preloadDataForLongSharingOperation == false)
                return null;

            return new[] {
                    SharedItems.SelectOrDefault(i => i.SelectUnit()),
                    SharedBitmap.SelectOrDefault(i => i.SelectUnit()),
                    SharedRichText.SelectOrDefault(i => i.SelectUnit()),
                    SharedText.SelectOrDefault(i => i.SelectUnit()),
                    SharedUri.SelectOrDefault(i => i.SelectUnit())
                }.Trim()
                    .Select(operation => Observable.Catch(operation, Observable.Return(Unit.Default, Schedulers.Default)))
                    .Concat()
                    .Subscribe(
                            _ => { },
                            e => this.Log().Error("Failed to preload shared items", e),
                            () => _shareOperation.ReportDataRetrieved()
                            );
        }
    }


    public static class ShareTargetServiceExtensions
    {
        public static IAsyncValue<IStorageFile> GetSharedImageAsFile(this IShareTargetService shareService)
        {
            return shareService.SharedBitmap
                .SelectOrDefault(safeBitmap => safeBitmap
                    .SelectValue(image => image.ToStorageFile()));
        }

        public static IDisposable HookLongSharing(this IShareTargetService shareService, velneNex.Umbrella.Services.Contract.BackgroundTransfer.Legacy.IBackgroundTransferService transferService, string scope, Func<Exception, string> userFriendlyErrorMessageFactory)
        {
            var backgroundTransferCompletedObserver = shareService.GetLongSharingOperationObserver(null, LongSharingObserverOptions.DeferLongSharingStartReport | LongSharingObserverOptions.IsBackgroundTransferOperation);
            var subscription = transferService.ObserveNextItemsItemsOfScopeAndAutoComplete(scope)
                .ObserveOn(Scheduler.Immediate)
                .Subscribe(backgroundTransferCompletedObserver);

            return new CompositeDisposable { backgroundTransferCompletedObserver, subscription };
        }
        private static IObservable<Unit> ObserveNextItemsItemsOfScopeAndAutoComplete(this velneNex.Umbrella.Services.Contract.BackgroundTransfer.Legacy.IBackgroundTransferService transferService, string scope)
        {
            Exception lastException = null;

            return transferService.ObserveScope(scope)
                .SelectManyAutoComplete(s => Observable.Do(s, _ => { }, e => { lastException = e; })
                        .Catch(Observable.Empty<velneNex.Umbrella.Services.Contract.BackgroundTransfer.Legacy.BackgroundTransferState>(Schedulers.Default))
                        .Where(state => state.State != velneNex.Umbrella.Services.Contract.BackgroundTransfer.Legacy.TransferState.Pending)
                        )
                .SelectUnit()
                .Materialize().Select(n => n.Kind == NotificationKind.OnCompleted && lastException != null ? Notification.CreateOnError<Unit>(lastException) : n)
                .Dematerialize();
        }
        private static IObservable<TResult> SelectManyAutoComplete<TSource, TResult>(this IObservable<TSource> source, Func<TSource, IObservable<TResult>> selector)
        {
            return Observable.Create<TResult>(
                    observer =>
                    {
                        int pendingTransferCount = 0;
                        IDisposable subscription = null;

                        subscription = source.SelectMany(t =>
                                        Observable.Defer(() =>
                                        {
                                            bool hasValue = false;

                                            return selector(t)
                                                .Do(
                                                    _ =>
                                                    {
                                                        if (!hasValue)
                                                        {
                                                            hasValue = true;
                                                            Interlocked.Increment(ref pendingTransferCount);
                                                        }
                                                    },
                                                    _ =>
                                                    {
                                                        if (hasValue)
                                                        {
                                                            Interlocked.Decrement(ref pendingTransferCount);
                                                        }
                                                    },
                                                    () =>
                                                    {
                                                        if (hasValue && Interlocked.Decrement(ref pendingTransferCount) == 0)
                                                        {
                                                            subscription.SafeDispose();
                                                            observer.OnCompleted();
                                                        }
                                                    });
                                        }))
                            .Subscribe(observer);

                        return subscription;
                    }
                );
        }
    }
}
#endif
