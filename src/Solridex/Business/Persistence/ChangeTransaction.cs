/*
 * Records whether any change was flagged between creation and disposal, then passes that flag to
 * the callback supplied at construction when Dispose runs.
 */
using System;

namespace Solridex.Business.Persistence
{
    public class ChangeTransaction : IDisposable
    {
        private readonly Action<bool> _onDispose;
        private bool _hasChanges;

        private ChangeTransaction()
        {
        }

        public ChangeTransaction(Action<bool> onDispose)
        {
            _onDispose = onDispose;
        }

        /// <summary>
        /// Each read builds a new instance with no callback, so disposing it does nothing.
        /// </summary>
        public static ChangeTransaction Empty => new ChangeTransaction();

        public void HasChanges()
        {
            _hasChanges = true;
        }

        public void Dispose()
        {
            _onDispose?.Invoke(_hasChanges);
        }
    }
}
