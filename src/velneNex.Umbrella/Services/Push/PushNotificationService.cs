/*
 * Manages push-notification registration. Starting opens a receiver channel, gets a registration
 * id from the client, registers the channel endpoint under that id and stores the id under a
 * settings key. Stopping unregisters the stored id, clears it and closes the channel. The
 * listening state is published through a replaying subject that starts as Inactive. A subscription
 * made in the constructor watches whether the receiver can take notifications and switches the
 * state between Listening and Suspended by rerunning the inner stop or start, so only an explicit
 * StopListening leads back to Inactive.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Services.Contract.Push;
using velneNex.Umbrella.Services.Contract.Settings;

namespace velneNex.Umbrella.Services.Push
{
  public class PushNotificationService : IPushNotificationService, IDisposable
  {
    private readonly IPushNotificationClient _pushNotificationClient;
    private readonly IPushNotificationReceiver _pushNotificationReceiver;
    private readonly ISettingsService<string> _settingsService;
    private readonly string _registrationSettingsKey;
    private readonly string _templateName;
    private readonly CompositeDisposable _subscriptions = new CompositeDisposable();
    /// <summary>
    /// Holds the latest state, starting at Inactive; TryUpdateListeningState reads the current
    /// value from it with FirstAsync.
    /// </summary>
    private readonly ReplayOneSubject<PushNotificationListeningState> _listeningState = new ReplayOneSubject<PushNotificationListeningState>(Schedulers.Default, PushNotificationListeningState.Inactive, ReplayOneSubjectMode.Default);

    public PushNotificationService(
      string registrationSettingsKey,
      string templateName,
      ISettingsService<string> settingsService,
      IPushNotificationClient pushNotificationClient,
      IPushNotificationReceiver pushNotificationReceiver)
    {
      this._registrationSettingsKey = registrationSettingsKey.Validation().NotNull("registrationSettingsKey");
      this._templateName = templateName.Validation().NotNull("templateName");
      this._settingsService = settingsService.Validation().NotNull("settingsService");
      this._pushNotificationClient = pushNotificationClient.Validation().NotNull("pushNotificationClient");
      this._pushNotificationReceiver = pushNotificationReceiver.Validation().NotNull("pushNotificationReceiver");
      
      // Subscribed in the constructor so that reception changes are followed for the service's
      // whole lifetime, until Dispose releases the subscription.
      this.ChangeListeningStateWhenReceptionChanges().DisposeWith(this._subscriptions);
    }

    public async Task StartListening(CancellationToken ct)
    {
      await this.StartListeningInner(ct);
      // The state is published only after the inner start completes; if that throws, observers
      // keep the previous state.
      this._listeningState.OnNext(PushNotificationListeningState.Listening);
    }

    public async Task StopListening(CancellationToken ct)
    {
      await this.StopListeningInner(ct);
      this._listeningState.OnNext(PushNotificationListeningState.Inactive);
    }
    
    public IObservable<PushNotificationData> ObservePushNotifications()
    {
      return this._pushNotificationReceiver.ObservePushNotifications();
    }

    public IObservable<PushNotificationListeningState> GetAndObserveListeningState()
    {
      return this._listeningState;
    }

    /// <summary>
    /// A stored id means a registration already exists, so it is torn down through the public
    /// StopListening first, and observers briefly see Inactive before Listening is published.
    /// </summary>
    private async Task StartListeningInner(CancellationToken ct)
    {
      string registrationId = await this.GetPushRegistrationId(ct);

      // If we already have a registration and we're supposed to start listening, we first stop listening
      if (registrationId.HasValue())
      {
        await this.StopListening(ct);
      }

      string channelUri = await this._pushNotificationReceiver.OpenChannel(ct);
      // The endpoint registered with the client is the channel URI exactly as the receiver
      // returned it.
      string endpoint = channelUri;

      string newRegistrationId = await this._pushNotificationClient.GetPushRegistrationId(ct);

      await this._pushNotificationClient.RegisterPushNotification(ct, newRegistrationId, endpoint);

      // The id is stored only after registration succeeds, so a failed registration leaves no new
      // id in settings.
      await this.SetPushRegistrationId(ct, newRegistrationId);
    }

    private async Task StopListeningInner(CancellationToken ct)
    {
      string registrationId = await this.GetPushRegistrationId(ct);

      if (registrationId.HasValue())
      {
        // Unregister from client first and only if that passes unregister locally
        await this._pushNotificationClient.UnregisterPushNotification(ct, registrationId);

        // An empty string stands for no registration; GetPushRegistrationId also falls back to
        // empty when the key is missing, and HasValue checks against that.
        await this.SetPushRegistrationId(ct, String.Empty);
      }

      // The channel is closed even when no id was stored.
      await this._pushNotificationReceiver.CloseChannel(ct);
    }

    private async Task SetPushRegistrationId(CancellationToken ct, string id)
    {
      await this._settingsService.SetValue(this._registrationSettingsKey, id).FirstAsync(ct);
    }

    private async Task<string> GetPushRegistrationId(CancellationToken ct)
    {
      return await this._settingsService.GetValue(this._registrationSettingsKey, () => String.Empty).FirstAsync(ct);
    }

    private IDisposable ChangeListeningStateWhenReceptionChanges()
    {
      return
        this._pushNotificationReceiver.ObserveCanReceivePushNotifications().SelectManyDisposePrevious(async (canReceivePushNotifications, ct) =>
        {
          bool success = await TryUpdateListeningState(ct, canReceivePushNotifications);

          return success;
        }).Subscribe(_ => { }, e => { this.Log().Error("Error in ChangeListeningStateWhenReceptionChanges", e); });
    }

    /// <summary>
    /// For example, Listening with reception lost means stop and publish Suspended, and Suspended
    /// with reception back means start and publish Listening. Inactive is left alone, so a
    /// reception change never restarts a service the caller stopped. Any exception is logged,
    /// returns false and leaves the state unchanged.
    /// </summary>
    private async Task<bool> TryUpdateListeningState(CancellationToken ct, bool canReceivePushNotifications)
    {
      try
      {
        PushNotificationListeningState currentListeningState = await this._listeningState.FirstAsync(ct);

        if (canReceivePushNotifications && currentListeningState == PushNotificationListeningState.Suspended)
        {
          await this.StartListeningInner(ct);
          this._listeningState.OnNext(PushNotificationListeningState.Listening);
        }
        else if (!canReceivePushNotifications && currentListeningState == PushNotificationListeningState.Listening)
        {
          await this.StopListeningInner(ct);
          this._listeningState.OnNext(PushNotificationListeningState.Suspended);
        }

        return true;
      }
      catch (Exception e)
      {
        this.Log().Error("Could not update listening state", e);
        return false;
      }
    }

    public void Dispose()
    {
      this._listeningState.Dispose();
      this._subscriptions.Dispose();
    }
  }
}
