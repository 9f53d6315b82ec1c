using System;
using CommonServiceLocator;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Messaging;
using velneNex.Umbrella.Services.Messaging;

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
    /// Asks first: shows the title and message built from the parameter with OK and Cancel, and
    /// runs the inner command with the same parameter only when OK is pressed (and the inner
    /// command can still run); from then on IsExecuting follows the inner command.
    /// </summary>
    public void Execute(object parameter) {
      if (!CanExecute(parameter)) return;

      Showing = true;
      try {
        var serviceLocator = ServiceLocator.Current;
        serviceLocator
          .GetInstance<IAsyncMessagingService>()
          .Show(serviceLocator, _title?.Invoke(parameter), _message?.Invoke(parameter), MessagingButton.Ok, MessagingButton.Cancel)
          .Subscribe(
            result => {
              Showing = false;
              if (result == MessagingButtonResult.Ok && inner.CanExecute(parameter)) {
                inner.Execute(parameter);
              }
            },
            error => {
              Showing = false;
              this.Log().Error("The confirmation of the command failed", error);
            });
      }
      catch (Exception error) {
        Showing = false;
        this.Log().Error("The confirmation of the command could not be shown", error);
      }
    }
  }
}
