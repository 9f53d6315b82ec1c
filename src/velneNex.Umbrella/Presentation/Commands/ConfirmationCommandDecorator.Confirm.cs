using System;
using System.Windows.Input;
using CommonServiceLocator;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Messaging;
using velneNex.Umbrella.Services.Messaging;

namespace velneNex.Umbrella.Presentation.Commands {
  internal partial class ConfirmationCommandDecorator {
    public void Execute(object parameter) {
      if (!CanExecute(parameter)) return;
      Confirm(this, inner, parameter, _title, _message, showing => Showing = showing);
    }

    /// <summary>
    /// Asks first: shows the title and message built from the parameter with OK and Cancel, and
    /// runs the inner command with the same parameter only when OK is pressed (and the inner
    /// command can still run). <paramref name="setShowing"/> is true until the prompt is closed.
    /// Both confirmation decorators execute through it.
    /// </summary>
    internal static void Confirm(object owner, ICommand inner, object parameter, Func<object, string> title, Func<object, string> message, Action<bool> setShowing) {
      setShowing(true);
      try {
        var serviceLocator = ServiceLocator.Current;
        serviceLocator
          .GetInstance<IAsyncMessagingService>()
          .Show(serviceLocator, title?.Invoke(parameter), message?.Invoke(parameter), MessagingButton.Ok, MessagingButton.Cancel)
          .Subscribe(
            result => {
              setShowing(false);
              if (result == MessagingButtonResult.Ok && inner.CanExecute(parameter)) {
                inner.Execute(parameter);
              }
            },
            error => {
              setShowing(false);
              owner.Log().Error("The confirmation of the command failed", error);
            });
      }
      catch (Exception error) {
        setShowing(false);
        owner.Log().Error("The confirmation of the command could not be shown", error);
      }
    }
  }
}
