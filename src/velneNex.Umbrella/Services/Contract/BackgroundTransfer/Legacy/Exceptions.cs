/*
 * Two exception types for legacy transfers with fixed messages. Their ToString returns only the
 * message, so the type name and stack trace are left out.
 */
using System;
using System.Globalization;

namespace velneNex.Umbrella.Services.Contract.BackgroundTransfer.Legacy
{
	public class CancelException : Exception
	{
		public override string Message
		{
			get { return "Transfer was canceled."; }
		}

		public override string ToString()
		{
			return Message;
		}
	}

	public class EnqueueLimitException : Exception
	{
		private readonly int _limit;

		public EnqueueLimitException(int limit)
		{
			_limit = limit;
		}

		public override string Message
		{
			get
			{
				// Invariant culture keeps the number locale-independent, as in "Limit of 1000 was
				// reached."
				return string.Format(CultureInfo.InvariantCulture, "Cannot enqueue item. Limit of {0} was reached.", _limit);
			}
		}

		public override string ToString()
		{
			return Message;
		}
	}
}
