/*
 * Exception reporting that an enqueue limit was reached. The limit given to the constructor is
 * stored and formatted into Message on each read, and ToString returns only that message.
 */
using System;
using System.Globalization;

namespace velneNex.Umbrella.Services.Contracts.BackgroundTransfer.Legacy
{
    public class EnqueueLimitException : Exception
    {
        private readonly int _limit;

        public EnqueueLimitException(int limit)
        {
            _limit = limit;
        }

        public override string Message
        {
            // Invariant culture keeps the number's format the same across locales.
            get { return String.Format(CultureInfo.InvariantCulture, "Cannot enqueue item. Limit of {0} was reached.", _limit); }
        }

        public override string ToString()
        {
            return Message;
        }
    }
}
