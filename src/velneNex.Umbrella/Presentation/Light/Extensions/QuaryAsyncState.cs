/*
 * Holds one immutable snapshot of an asynchronous value, made of a data state with an optional
 * value context and error, plus event data for a fetch that names the view model and cache policy.
 */
using velneNex.Umbrella.Web.Query.Cache;
using System;

namespace velneNex.Umbrella.Presentation.Light.Extensions
{
    public class AsyncValueState
    {
        public AsyncValueState(AsyncValueDataState state, ValueContext value = null, Exception error = null)
        {
            State = state;
            ValueContext = value;
            Error = error;
        }

        public AsyncValueDataState State { get; }

        public ValueContext ValueContext { get; }

        public Exception Error { get; }

        public override int GetHashCode()
        {
            // Hashing only the state stays consistent with Equals, because equal instances always
            // share a state.
            return State.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var a = obj as AsyncValueState;

            // The cast to object forces a reference comparison, so two distinct contexts with
            // equal content make the states unequal.
            return a != null && State == a.State && (object)ValueContext == a.ValueContext && Error == a.Error;
        }
    }

    public class FetchingEventArgs : EventArgs
    {
        public FetchingEventArgs(IAsyncValueViewModel avvm, CachePolicy cachePolicy)
        {
            AsyncValueViewModel = avvm;
            CachePolicy = cachePolicy;
        }

        public IAsyncValueViewModel AsyncValueViewModel { get; private set; }
        public CachePolicy CachePolicy { get; private set; }
    }
}
