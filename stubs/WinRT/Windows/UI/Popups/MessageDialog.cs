// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;

namespace Windows.UI.Popups
{
	/// <summary>
	/// A message box. Nobody is there to press a button, so ShowAsync writes the message to the error output
	/// and answers as a dismissal does: the cancel command (else the default one, else the first, else a
	/// plain "Close"), whose Invoked handler runs.
	/// </summary>
	public sealed class MessageDialog
	{
		public MessageDialog(string content)
			: this(content, string.Empty)
		{
		}

		public MessageDialog(string content, string title)
		{
			Content = content ?? string.Empty;
			Title = title ?? string.Empty;
		}

		public string Content { get; set; }

		public string Title { get; set; }

		public IList<IUICommand> Commands { get; } = new List<IUICommand>();

		public uint DefaultCommandIndex { get; set; }

		public uint CancelCommandIndex { get; set; } = uint.MaxValue;

		public MessageDialogOptions Options { get; set; }

		public IAsyncOperation<IUICommand> ShowAsync()
		{
			Console.Error.WriteLine("[MessageDialog] " + (Title.Length > 0 ? Title + ": " : string.Empty) + Content);
			IUICommand answer;
			if (Commands.Count == 0) answer = new UICommand("Close");
			else if (CancelCommandIndex < Commands.Count) answer = Commands[(int)CancelCommandIndex];
			else if (DefaultCommandIndex < Commands.Count) answer = Commands[(int)DefaultCommandIndex];
			else answer = Commands[0];
			answer.Invoked?.Invoke(answer);
			return AsyncInfo.FromResult(answer);
		}
	}
}
