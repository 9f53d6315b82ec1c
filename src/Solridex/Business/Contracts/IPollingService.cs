/*
 * Starts polling and returns an IDisposable handle that the caller owns.
 */
using System;

namespace Solridex.Business.Contracts {
    /// <remarks/>
    public interface IPollingService {
        IDisposable InitializePolling();
    }
}
