using System;
using System.Threading.Tasks;
using System.Threading;
using velneNex.Umbrella.Services.Contract.PhoneCall;

namespace velneNex.Umbrella.Services.PhoneCall
{
    /// <summary>
    /// Phone call service unsupported on this platform
    /// </summary>
    public class UnsupportedPhoneCallService : IPhoneCallService
    {
        /// <summary>
        /// Calls the specified phone number.
        /// </summary>
        /// <param name="phoneNumber">The phone number.</param>
        /// <param name="displayName">The display name.</param>
        /// <exception cref="System.NotSupportedException">Phone calls are not supported with this service.</exception>
        public void Call(string phoneNumber, string displayName)
        {
            // Always throws, so callers should check CanCall first. CanCall reports false for
            // every number, so a caller that checks first never reaches this.
            throw new NotSupportedException("Phone calls are not supported with this service.");
        }

        /// <summary>
        /// Calls the specified phone number.
        /// </summary>
        /// <param name="ct">The ct.</param>
        /// <param name="phoneNumber">The phone number.</param>
        /// <param name="displayName">The display name.</param>
        /// <returns></returns>
        /// <exception cref="System.NotSupportedException">Phone calls are not supported with this service.</exception>
        public async Task Call(CancellationToken ct, string phoneNumber, string displayName)
        {
            // Because the method is async, the exception does not escape the call itself. It is
            // stored in the returned task and surfaces only when the task is awaited.
            throw new NotSupportedException("Phone calls are not supported with this service.");
        }

        /// <summary>
        /// Determines whether this instance can call the specified phone number.
        /// </summary>
        /// <param name="ct">The ct.</param>
        /// <param name="phoneNumber">The phone number.</param>
        /// <returns>
        ///   <c>true</c> if this instance can call the specified phone number; otherwise, <c>false</c>.
        /// </returns>
        public async Task<bool> CanCall(CancellationToken ct, string phoneNumber)
        {
            // Returns false for any input, including a null or empty number.
            return false;
        }
    }
}
