/*
 * Wraps an ICommand so that CanExecute stays false while Showing is true, and forwards the inner
 * command's CanExecuteChanged.
 */
using System;
using System.Windows.Input;

namespace velneNex.Umbrella.Presentation.Commands {
  internal partial class ConfirmationCommandDecorator : ICommand {
    private readonly ICommand inner;
    private readonly Func<object, string> _message;
    private readonly Func<object, string> _title;
    private bool _showing;

    public bool Showing {
      get { return _showing; }
      private set {
        _showing = value;
        CanExecuteChanged?.Invoke(this, new EventArgs());
      }
    }

    /// <summary>
    /// Only inner is checked for null. message and title are stored as given.
    /// </summary>
    public ConfirmationCommandDecorator(ICommand inner, Func<object, string> message, Func<object, string> title) {
      if (inner == null) throw new ArgumentNullException("inner");
      this.inner = inner;
      _message = message;
      _title = title;
      // Forwarded with the inner command's sender, not this decorator.
      inner.CanExecuteChanged += (snd, evt) => CanExecuteChanged?.Invoke(snd, evt);
    }

    /// <summary>
    /// Both conditions must hold: nothing is showing and the inner command allows execution.
    /// </summary>
    public bool CanExecute(object parameter) => !Showing && inner.CanExecute(parameter);

    public event EventHandler CanExecuteChanged;
  }
}
