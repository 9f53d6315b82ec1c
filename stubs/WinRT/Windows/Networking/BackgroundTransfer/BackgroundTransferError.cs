// Part of the stand-in for the Windows Runtime.
using Windows.Web;

namespace Windows.Networking.BackgroundTransfer
{
	/// <summary>Turns the HRESULT of a failed transfer into a web error.</summary>
	public static class BackgroundTransferError
	{
		/// <summary>HTTP_E_STATUS_* (0x801901xx–0x801905xx) give their HTTP status; a few network errors are known; the rest is Unknown.</summary>
		public static WebErrorStatus GetStatus(int hresult)
		{
			var value = unchecked((uint)hresult);
			if ((value & 0xFFFF0000) == 0x80190000)
			{
				var status = (int)(value & 0xFFFF);
				if (status >= 300 && status <= 599) return (WebErrorStatus)status;
			}
			switch (value)
			{
				case 0x80072EE2: return WebErrorStatus.Timeout;
				case 0x80072EE7: return WebErrorStatus.HostNameNotResolved;
				case 0x80072EFD: return WebErrorStatus.CannotConnect;
				case 0x80072EFE: return WebErrorStatus.ConnectionAborted;
				case 0x80072EFF: return WebErrorStatus.ConnectionReset;
				case 0x800704C7: return WebErrorStatus.OperationCanceled;
				default: return WebErrorStatus.Unknown;
			}
		}
	}
}
