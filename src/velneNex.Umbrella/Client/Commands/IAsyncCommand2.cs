/*
 * Adds an executing flag, with change notification, to a bindable command.
 */
using System.ComponentModel;
using System.Windows.Input;

namespace velneNex.Umbrella.Client.Commands
{
    public interface IAsyncCommand2 : ICommand, INotifyPropertyChanged
	{
		bool IsExecuting { get; }
	}
}
