using System;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Business.Services
{
    /// <summary>
    /// Asks for the library to be synchronised with the server again.
    /// </summary>
    public class LibrarySyncService
    {
        private readonly Func<CancellationToken, Task> _sync;

        public LibrarySyncService(Func<CancellationToken, Task> sync)
        {
            _sync = sync;
        }

        public Task RequestSync()
        {
            return _sync(CancellationToken.None);
        }
    }
}
