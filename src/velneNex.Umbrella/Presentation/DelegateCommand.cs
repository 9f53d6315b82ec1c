using System;
using System.Windows.Input;

namespace velneNex.Umbrella.Presentation
{
	/// <summary>
	/// An <see cref="ICommand"/> that runs an action, enabled as long as its optional predicate
	/// says so. The predicate is asked again only when <see cref="RaiseCanExecuteChanged"/> is
	/// called.
	/// </summary>
	public class DelegateCommand : ICommand
	{
		private readonly Action _execute;
		private readonly Func<bool> _canExecute;

		public DelegateCommand(Action execute, Func<bool> canExecute = null)
		{
			if (execute == null) throw new ArgumentNullException(nameof(execute));

			_execute = execute;
			_canExecute = canExecute;
		}

		public event EventHandler CanExecuteChanged;

		public bool CanExecute(object parameter)
		{
			return _canExecute == null || _canExecute();
		}

		/// <summary>
		/// Does nothing while the command cannot execute.
		/// </summary>
		public void Execute(object parameter)
		{
			if (CanExecute(parameter))
			{
				_execute();
			}
		}

		public void RaiseCanExecuteChanged()
		{
			CanExecuteChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
