/*
 * Snapshots a command's executing flag, last can-execute result, last parameter and last exception
 * into plain properties for the debugger. It reads them by reflection on member names, so the
 * command must declare members with exactly those names.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Client.Commands
{
	// This class is allocated at runtime!
	internal sealed class ReactiveCommandDebuggerProxy
	{
		public ReactiveCommandDebuggerProxy(ICommand command)
		{
			var commandType = command.GetType();

			this.IsExecuting = (bool)commandType
				.GetProperty("IsExecuting").GetValue(command);

			// A null last result, meaning CanExecute was never evaluated, shows as false.
			this.CanExecute = ((bool?)commandType
				.GetField("_lastCanExecute").GetValue(command)) ?? false;

			var weakRef = (WeakReference)commandType
				.GetField("_lastParameter").GetValue(command);
			this.CommandParameter = weakRef.SelectOrDefault(w => w.Target);

			var errorRef = (WeakReference)commandType
				.GetField("_lastException").GetValue(command);
			this.Error = errorRef.SelectOrDefault(w => w.Target as Exception);
		}

		public bool IsExecuting { get; private set; }

		public bool CanExecute { get; private set; }

		public object CommandParameter { get; private set; }

		public Exception Error { get; private set; }
	}
}
