// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.Networking.BackgroundTransfer
{
	/// <summary>An upload; the stand-in starts none (the app only downloads), so an upload is only ever seen, never made.</summary>
	public sealed class UploadOperation : IBackgroundTransferOperation
	{
		private UploadOperation()
		{
		}

		public Guid Guid { get; }
		public string Method => "POST";
		public BackgroundTransferPriority Priority { get; set; }
		public BackgroundUploadProgress Progress { get; }
	}
}
