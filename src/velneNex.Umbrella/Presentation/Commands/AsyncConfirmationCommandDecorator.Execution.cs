using System;

namespace velneNex.Umbrella.Presentation.Commands {
  internal partial class AsyncConfirmationCommandDecorator<T> {
    public AsyncConfirmationCommandDecorator(T inner, Func<object, string> message, Func<object, string> title) {
      if (inner == null) throw new ArgumentNullException("inner");
      this.inner = inner;
      _message = message;
      _title = title;
      inner.CanExecuteChanged += OnCanExecuteChanged;
      inner.PropertyChanged += OnPropertyChanged;
    }

    /// <summary>
    /// While the prompt is showing, a second prompt cannot start.
    /// </summary>
    public bool CanExecute(object parameter) => !Showing && inner.CanExecute(parameter);

    /// <summary>
    /// Asks first, as <see cref="ConfirmationCommandDecorator.Confirm"/> does; from then on
    /// IsExecuting follows the inner command.
    /// </summary>
    public void Execute(object parameter) {
      if (!CanExecute(parameter)) return;
      ConfirmationCommandDecorator.Confirm(this, inner, parameter, _title, _message, showing => Showing = showing);
    }
  }
}
