/*
 * Wraps a typed ResponseBase-derived response in a client exception, forwarding it to the
 * non-generic base constructor.
 */
using Solridex.Business.Contracts;

namespace Solridex.Business.Extensions {
    public class SolridexClientException<T> : SolridexClientException where T : ResponseBase {
        public SolridexClientException(T response) : base(response) { }
    }
}
