/*
 * Extends the transfer item with an observable of the underlying Windows DownloadOperation.
 */
using System;
using Windows.Networking.BackgroundTransfer;

namespace velneNex.Umbrella.Services.Contract.BackgroundTransfer
{
    public interface IBackgroundTransferItemInternal : IBackgroundTransferItem
    {
        IObservable<DownloadOperation> GetAndObserveDownloadOperation();
    }
}
