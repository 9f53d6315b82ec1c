/*
 * Exposes logging settings for a diagnostics page: switches for the UDP and file loggers, the UDP
 * target host, and the local folder path. Loggers are looked up in the service-located repository
 * on every access, so a missing logger simply yields null. Getters default to the logger's current
 * state; setters store the value and push it to the logger when one exists. OnInjected keeps
 * IsUdpEnabled in step with whether a host is set.
 */
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using Windows.Storage;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;

namespace Solridex.Presentation.Content.Diagnostics
{
	public class LoggingViewModel : ViewModelBase
	{
		public LoggingViewModel()
		{
			Build(b => b.Properties(pb => pb
				.AttachUserCommand("ExportLatestFile", ct => ExportLatestFile(ct))
			));
		}

		private async Task ExportLatestFile(CancellationToken ct)
		{
		}

        [SuppressMessage("", "NV0071", Justification = "Legacy code")]
		protected override void OnInjected()
		{
			base.OnInjected();

			// Setting any non-empty host turns IsUdpEnabled on; clearing it turns it off.
			this.ObserveProperty(vm => vm.UdpTargetHost)
				.Select(_ => UdpTargetHost)
				.Subscribe(host =>
					IsUdpEnabled = host.HasValue(), 
                    ex => this.Log().Error("Failed to observe Udp Host property", ex)
                )
				.DisposeWith(Subscriptions);

		}

		public bool IsUdpEnabled
		{
			get { return GetValue(nameof(IsUdpEnabled), () => UdpLogger?.IsEnabled ?? false); }
			set { SetValue(nameof(IsUdpEnabled), value); }
		}

		public bool EnableUdpLogger
		{
			get { return GetValue(nameof(EnableUdpLogger), () => UdpLogger?.IsEnabled ?? false); }
			set
			{
				SetValue(nameof(EnableUdpLogger), value);

				// Without a host the choice is stored but the logger is left untouched.
				if (UdpLogger != null && UdpTargetHost.HasValue())
					UdpLogger.IsEnabled = value;
			}
		}

		public string UdpTargetHost
		{
			get { return GetValue(nameof(UdpTargetHost), () => UdpLogger?.RemoteHost); }
			set
			{
				SetValue(nameof(UdpTargetHost), value);
				// An empty host is not pushed, so the logger keeps its previous host.
				if (UdpLogger != null && value.HasValue())
					UdpLogger.RemoteHost = value;
			}
		}

		private ILoggerRepository LoggerReposity
		{
			get { return ServiceLocator.GetInstance<ILoggerRepository>(); }
		}

		private UdpLogger UdpLogger
		{
			// Returns the first registered UdpLogger, or null when none is registered.
			get { return LoggerReposity.Loggers.Where(l => l is UdpLogger).FirstOrDefault() as UdpLogger; }
		}

		public string LogLocation
		{
			get { return ApplicationData.Current.LocalFolder.Path; }
		}

		public bool EnableFileLogger
		{
			get { return GetValue(nameof(EnableFileLogger), () => FileLogger?.IsEnabled ?? false); }
			set
			{
				SetValue(nameof(EnableFileLogger), value);

				if (FileLogger != null)
					FileLogger.IsEnabled = value;
			}
		}

		private FileLogger FileLogger
		{
			get { return LoggerReposity.Loggers.Where(l => l is FileLogger).FirstOrDefault() as FileLogger; }
		}
	}
}
