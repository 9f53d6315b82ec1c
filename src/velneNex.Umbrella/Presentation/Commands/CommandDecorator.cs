/*
 * Wraps an ICommand so optional actions run before and after it, and tracks whether it is running.
 * For a synchronous inner command, the after action runs as soon as Execute returns. When the
 * inner command implements IAsyncCommand2 and an after action is given, the after action instead
 * waits for the inner command's IsExecuting to turn false. IsExecuting combines this decorator's
 * own flag with the inner command's state. Dispose drops any pending after-action subscriptions
 * and disposes the inner command if it is disposable.
 */
using System;
using System.ComponentModel;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Windows.Input;
using velneNex.Umbrella.Client.Commands;
using velneNex.Umbrella.Extensions;
using System.Reactive.Disposables;
namespace velneNex.Umbrella.Presentation.Commands {

  /// <summary>
  /// Wraps an <see cref="ICommand"/> in order to plug events like Before and After
  /// </summary>
  public class CommandDecorator : IAsyncCommand2, INotifyPropertyChanged, IDisposable {
    private readonly ICommand _inner;
    private readonly IAsyncCommand2 _asyncInner;
    private readonly Action<object> _before;
    private readonly Action<object> _after;
    private readonly CompositeDisposable _afterSubscriptions = new CompositeDisposable();
    private bool _isExecuting;
    public CommandDecorator(ICommand inner, Action<object> before = null, Action<object> after = null) {
      _inner = inner;
      _before = before;
      _after = after;
      // Null when the inner command does not implement IAsyncCommand2. In that case Execute takes
      // the synchronous branch.
      _asyncInner = _inner as IAsyncCommand2;
      _asyncInner.Maybe(i => i.PropertyChanged += (snd, e) => NotifyPropertyChanged(e));
      _inner.CanExecuteChanged += (snd, e) => CanExecuteChanged.Raise(this, e);
    }

    /// <summary>
    /// Returns false while either this decorator or an async inner command is running, which blocks
    /// re-entry.
    /// </summary>
    public bool CanExecute(object parameter) => !IsExecuting && _inner.CanExecute(parameter);

    public void Execute(object parameter) {
      // Setting the flag raises both PropertyChanged and CanExecuteChanged.
      IsExecuting = true;
      _before?.Invoke(parameter);
      if (_asyncInner != null && _after != null) {

        // The subscription is set up before the inner Execute is called, so the change that ends
        // execution already has a listener. Take(1) runs the after action once, on the first
        // notification where the inner command is no longer executing. Errors are logged. The
        // subscription is kept so that Dispose can cancel an after action that has not run yet.
        _asyncInner.ObserveProperty("IsExecuting")
          .Where(_ => !_asyncInner.IsExecuting)
          .Take(1)
          .Do(_ => _after(parameter))
          .Subscribe(
            _ => { },
            e => this.Log().Error("Failed to execute after action on an async command", e))
          .DisposeWith(_afterSubscriptions);
        _inner.Execute(parameter);
      }
      else {
        _inner.Execute(parameter);
        _after?.Invoke(parameter);
      }

      // The flag is reset as soon as the inner Execute returns. For an async inner command, the
      // getter keeps reporting true until the inner command finishes.
      IsExecuting = false;
    }

    /// <summary> Notifies of property change when needed</summary>
    private void NotifyPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    /// <summary> Notifies of property change when needed</summary>
    private void NotifyPropertyChanged(PropertyChangedEventArgs args) => PropertyChanged?.Invoke(this, args);

    /// <summary>
    /// Is true between the Execute and the after action
    /// </summary>
    public bool IsExecuting {
      get {
        if (_isExecuting) return true;
        return _asyncInner.SelectOrDefault(i => i.IsExecuting);
      }
      private set {
        _isExecuting = value;
        NotifyPropertyChanged("IsExecuting");
        CanExecuteChanged.Raise(this, new EventArgs());
      }
    }

    /// <inheritdoc />
    public event EventHandler CanExecuteChanged;
    /// <inheritdoc />
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Cancels pending after actions before disposing the inner command.
    /// </summary>
    public void Dispose() {
      _afterSubscriptions.Dispose();
      (_inner as IDisposable).SafeDispose();
    }
  }
}
