/*
 * Wraps an async command of type T so its running state passes through, while a Showing flag
 * raises CanExecuteChanged each time it is set. Change notifications from the wrapped command are
 * relayed only for IsExecuting or for all properties at once.
 */
using System;
using System.ComponentModel;
using velneNex.Umbrella.Client.Commands;

namespace velneNex.Umbrella.Presentation.Commands {
  internal partial class AsyncConfirmationCommandDecorator<T> : IAsyncCommand2, INotifyPropertyChanged where T: IAsyncCommand2, INotifyPropertyChanged {
    /// <summary>
    /// The wrapped command. IsExecuting reads straight through to it, and ToString embeds it.
    /// </summary>
    private readonly T inner;
    private readonly Func<object, string> _message;
    private readonly Func<object, string> _title;
    private bool _showing;

    public bool Showing {
      get { return _showing; }
      // Every assignment raises CanExecuteChanged, even when the value does not change.
      private set {
        _showing = value;
        CanExecuteChanged?.Invoke(this, new EventArgs());
      }
    }

    public event EventHandler CanExecuteChanged;

    public bool IsExecuting {
      get {
        var @inner = this.inner;
        return @inner.IsExecuting;
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public override string ToString() => $"AsyncConfirm({inner})";

    /// <summary>
    /// Re-raises the event with the original sender, not this decorator.
    /// </summary>
    private void OnCanExecuteChanged(object snd, EventArgs evt) {
      CanExecuteChanged?.Invoke(snd, evt);
    }

    private void OnPropertyChanged(object snd, PropertyChangedEventArgs evt) {
      // A null property name means all properties changed, so it passes through along with
      // IsExecuting. Any other property name is dropped.
      if (PropertyChanged != null && (evt.PropertyName == nameof(IsExecuting) || evt.PropertyName == null)) {
        PropertyChanged(snd, evt);
      }
    }
  }
}
