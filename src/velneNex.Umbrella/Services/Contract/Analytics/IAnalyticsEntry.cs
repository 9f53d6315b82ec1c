/*
 * Read-only view of one analytics record: its type, name, UTC time, optional error and string
 * parameters, plus Send to report it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace velneNex.Umbrella.Services.Contract.Analytics
{
	public interface IAnalyticsEntry
	{
        LogTypes Type { get; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        Dictionary<string, string> Parameters { get; }
		string Name { get; }
        DateTime TimestampUtc { get; }
        Exception Error { get; }

		void Send();
	}
}
