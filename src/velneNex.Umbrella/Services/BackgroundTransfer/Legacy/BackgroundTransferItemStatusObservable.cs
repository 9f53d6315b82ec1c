/*
 * Pairs a transfer item with a caller-supplied status stream; subscriptions go straight to that
 * source, so any buffering or replay depends entirely on the source.
 */
using System;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer.Legacy;

namespace velneNex.Umbrella.Services.BackgroundTransfer.Legacy
{
    public class BackgroundTransferItemStatusObservable : IBackgroundTransferItemStatusObservable
    {
        private readonly IObservable<BackgroundTransferState> _source;

        public BackgroundTransferItemStatusObservable(IBackgroundTransferItem item, IObservable<BackgroundTransferState> source)
        {
            _source = source;
            Item = item;
        }

        public IBackgroundTransferItem Item
        {
            get; private set;
        }

        public IDisposable Subscribe(IObserver<BackgroundTransferState> observer)
        {
            return _source.Subscribe(observer);
        }
    }
}
