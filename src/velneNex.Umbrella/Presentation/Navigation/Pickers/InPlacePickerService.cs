/*
 * Shows a picker page inside the existing navigation stack and returns the value chosen on it.
 * Pages are registered per picked value type. Pick snapshots the history, installs a new
 * PickerController as the current controller, navigates to the registered page, and then waits
 * until the controller yields a value or the background navigation task ends. Afterwards it
 * unwinds the stack back to the snapshot and puts back the previous controller, so nested picks
 * restore their parent. Only then does it rethrow any exception caught on the way.
 */
namespace velneNex.Umbrella.Presentation.Navigation.Pickers
{
  using velneNex.Umbrella.Threading;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Reactive.Disposables;
  using System.Reactive.Threading.Tasks;
  using System.Threading;
  using System.Threading.Tasks;
  using velneNex.Umbrella.Extensions;
  using velneNex.Umbrella.Logging;
  using velneNex.Umbrella.Services;

  public class InPlacePickerService<TPage> : IPickerService, IDisposable
  {
    #region Fields

    private readonly bool _smartBackOnComplete;
    private readonly INavigationController<TPage> _navigationController;
    /// <summary>
    /// The controller of the pick in progress, or null; it is exposed through CurrentController and
    /// HasCurrentController.
    /// </summary>
    private IPickerController _controller;

    /// <summary>
    /// Supplies the token used to restore the stack; it is cancelled only when this service is
    /// disposed, not by the caller's token.
    /// </summary>
    private readonly CancellationDisposable _tokenSource = new CancellationDisposable();
    private readonly IDictionary<Type, Registration> _registrations = new Dictionary<Type, Registration>();

    #endregion

    #region Constructors and Destructors

    public InPlacePickerService(INavigationController<TPage> navigationController, bool smartBackOnComplete = true)
    {
      _navigationController = navigationController;
      _smartBackOnComplete = smartBackOnComplete;
    }

    #endregion

    #region Public Methods and Operators

    public InPlacePickerService<TPage> Register<TValue>(TPage page)
    {
      // A later registration for the same value type replaces the earlier one; returning this
      // allows chained calls.
      _registrations[typeof(TValue)] = new Registration(page);
      return this;
    }

    async Task<TValue> IPickerService.Pick<TValue>(
      CancellationToken ct,
      Func<CancellationToken, TValue, Task> selectionAction,
      Func<CancellationToken, Task> cancelationAction,
      object firstNavigationEntity,
      KeyValuePair<string, string>[] firstNavigationParameters)
    {
      var registration = _registrations.GetValueOrDefault(typeof(TValue));
      if (registration == null)
      {
        throw new InvalidOperationException("The picker type [{0}] does not exist".InvariantCultureFormat(typeof(TValue)));
      }

      // Snapshot taken before navigating; RestoreNavigationStack unwinds back to these exact
      // request instances.
      var startHistory = _navigationController.History.Items.ToArray();
      var parentController = _controller;

      if (startHistory.None())
      {
        throw new InvalidOperationException("Cannot open the picker with an empty navigationstack. You must first navigate to the home page.");
      }

      Exception exception = null;
      TValue result = default(TValue);

      try
      {
        var controller = new PickerController<TValue>(selectionAction, cancelationAction);
        _controller = controller;

        var task = controller.PickedValue;
        var backgroundNavigationTask = _navigationController.AsPageLeftHistory(registration.Page).ToTask(ct);

        await _navigationController
          .NavigateToAsync(
            registration.Page,
            entity: firstNavigationEntity,
            parameters: firstNavigationParameters.Safe().ToArray())
          .ToTask(ct);

        // Whichever task finishes first ends the wait; the other task is not awaited.
        await Task.WhenAny(task, backgroundNavigationTask);

        // A faulted or cancelled pick, or a background navigation that ends first, yields
        // default(TValue) rather than an error.
        result = task.Status == TaskStatus.RanToCompletion ? task.Result : default(TValue);
        task = null;
        backgroundNavigationTask = null;
      }

      catch (Exception e)
      {
        exception = e;
      }

      // Restore the navigation stack in the original order
      await RestoreNavigationStack(_tokenSource.Token, startHistory);

      // Restore previous controller
      _controller = parentController;

      if (exception != null)
      {
        throw exception;
      }
      else
      {
        return result;
      }
    }

    public Task<TValue> Pick<TValue>(
      CancellationToken ct,
      Func<CancellationToken, TValue, Task> selectionAction = null,
      Func<CancellationToken, Task> cancelationAction = null,
      KeyValuePair<string, object>[] parameters = null)
    {
      // This overload always throws; picking works only through the explicit IPickerService.Pick.
      throw new NotSupportedException();
    }

    #endregion

    #region Explicit Interface Properties

    IPickerController IPickerService.CurrentController
    {
      get
      {
        return _controller;
      }
    }

    bool IPickerService.HasCurrentController => _controller != null;

    #endregion

    #region Methods

    /// <summary>
    /// NavigationRequest does not override Equals, so Contains matches snapshot entries by
    /// reference. Example: with snapshot [Home, List] and stack [Home, List, Picker, Detail], the
    /// first loop removes Picker because it precedes Detail and is not in the snapshot, and the
    /// second loop goes back from Detail to List.
    /// </summary>
    private async Task RestoreNavigationStack(CancellationToken ct, NavigationRequest[] startHistory)
    {
      // If there is a "PreviousRequest" we're in a background navigation state.
      // Move back to the original request before proceeding to normal unstacking
      if (_smartBackOnComplete)
      {
        // Removes entries behind the current page until the one just before it belongs to the
        // snapshot.
        while (_navigationController.PreviousRequest != null && !startHistory.Contains(_navigationController.PreviousRequest))
        {
          await _navigationController.RemovePreviousAsync().ToTask(ct);
        }
      }

      // Stops when the current page is in the snapshot or there is nothing left to go back to.
      while (_navigationController.PreviousRequest != null && !startHistory.Contains(_navigationController.CurrentRequest))
      {
        await _navigationController.GoBackAsync().ToTask(ct);
      }

      // The check that the stack ended on the snapshot's last request runs only when error logging
      // is enabled, and a mismatch is logged rather than thrown.
      if (this.Log().IsErrorEnabled)
      {
        // If we ended up invalid request don't throw but log error
        if (_navigationController.CurrentRequest != startHistory.Last())
        {
          this.Log().ErrorFormat("Failed to unstack pages: cannot find the original page in the stack (original: '{0}', restored: '{1}').", startHistory.Last().PageName, _navigationController.CurrentRequest.PageName);
        }
      }
    }

    public void Dispose()
    {
      _tokenSource.Dispose();
    }

    #endregion

    /// <summary>
    /// Holds the page registered for one value type.
    /// </summary>
    private class Registration
    {
      public Registration(TPage page)
      {
        this.Page = page;
      }

      public TPage Page { get; private set; }
    }
  }
}
