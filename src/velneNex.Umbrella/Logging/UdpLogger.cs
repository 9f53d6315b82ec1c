/*
 * Sends formatted log events as UTF-8 data over a datagram socket to a host kept in the app's
 * local settings, on a fixed port. The enabled flag, host name and level live in a Configuration
 * object that is loaded and saved on the file-operations scheduler, while socket creation and
 * writes run on the socket scheduler. At construction the settings are loaded first, and only then
 * is the socket built, so it uses the stored host. Changing a setting queues a save; enabling also
 * queues a socket rebuild.
 */
using System;
using System.Reactive.Concurrency;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using Windows.Networking;
using Windows.Networking.Sockets;
using Windows.Storage;
using Windows.Storage.Streams;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Logging;

namespace velneNex.Umbrella.Logging
{
    public sealed class UdpLogger : ILogger
    {
        private const int _port = 55852;

        private Configuration _configuration;

        private readonly IScheduler _socketOperationScheduler;
        private readonly IScheduler _fileOperationsScheduler;

        private readonly ILoggingFormatter _formatter;

        /// <summary>
        /// Static, so one socket is shared by every UdpLogger instance; each BuildSocket call that
        /// passes its check replaces it.
        /// </summary>
        private static DatagramSocket _socket;
        private DataWriter _writer;
        private bool _isEnabled;
        /// <summary>
        /// Allows one write at a time, since WriteToSocket is async and several scheduled writes
        /// can interleave at their awaits.
        /// </summary>
        private readonly SemaphoreSlim _writeLock = new SemaphoreSlim(1, 1);

        #region Construct
        #region Legacy
        [Obsolete]
        public UdpLogger(ISchedulers schedulers, ILoggingFormatter formatter = null)
            : this(schedulers.ThreadPool, schedulers.CreateEventLoop(null,"Udp Config"), formatter)
        {
        }
        #endregion
        public UdpLogger(IScheduler socketOperationScheduler, IScheduler fileOperationsScheduler, ILoggingFormatter formatter = null)
        {
            if (socketOperationScheduler == null)
            {
                throw new ArgumentNullException("socketOperationScheduler");
            }
            if (fileOperationsScheduler == null)
            {
                throw new ArgumentNullException("fileOperationsScheduler");
            }
            _configuration = new Configuration();
            _socketOperationScheduler = socketOperationScheduler;
            _fileOperationsScheduler = fileOperationsScheduler;
            _formatter = formatter ?? new DefaultLoggingFormatter();

            _fileOperationsScheduler.Schedule(() =>
            {
                _configuration.Load();
                _socketOperationScheduler.Schedule(() =>
                {
                    BuildSocket();
                });
            });
        }

        /// <summary>
        /// Does nothing unless logging is enabled and a non-blank host is set. Reading IsEnabled
        /// here also copies the stored flag into _isEnabled, which WriteToSocket checks, and raises
        /// the level to Trace when logging is enabled.
        /// </summary>
        private async void BuildSocket()
        {
            if (IsEnabled && !string.IsNullOrWhiteSpace(RemoteHost))
            {
                _socket = new DatagramSocket();
                await _socket.ConnectAsync(new HostName(RemoteHost), _port.ToString(System.Globalization.CultureInfo.InvariantCulture));
                _writer = new DataWriter(_socket.OutputStream);
            }
        }
        #endregion

        public bool IsEnabled
        {
            get
            {
                // Refreshes the field from the configuration on each read. When enabled, the level
                // is forced to Trace, which through the LogLevel setter also queues a save and
                // refreshes LogManager.
                _isEnabled = _configuration.IsEnabled;

                if (_isEnabled)
                    LogLevel = LogLevel.Trace;

                return _isEnabled;
            }
            set
            {
                _isEnabled = value;

                _configuration.IsEnabled = value;
                _fileOperationsScheduler.Schedule(TimeSpan.MinValue, async () =>
                {
                    await _configuration.Save();
                });
                _socketOperationScheduler.Schedule(() =>
                {
                    BuildSocket();
                });
            }
        }

        public string RemoteHost
        {
            get { return _configuration.HostName; }
            set
            {
                // Null is stored as an empty string, which BuildSocket treats as no host. The
                // socket is not rebuilt here, so a changed host is used from the next BuildSocket
                // call.
                _configuration.HostName = (value ?? string.Empty);
                _fileOperationsScheduler.Schedule(TimeSpan.MinValue, async () =>
                {
                    await _configuration.Save();
                });
            }
        }

        public LogLevel LogLevel
        {
            get { return _configuration.LogLevel; }
            set
            {
                _configuration.LogLevel = value;
                _fileOperationsScheduler.Schedule(TimeSpan.MinValue, async () =>
                {
                    await _configuration.Save();
                });
                // Lets LogManager pick up the new level at once, without waiting for the queued
                // save.
                LogManager.RefreshLogLevel();
            }
        }

        #region Configuration

        private class Configuration
        {
            public bool IsEnabled { get; set; }

            public string HostName { get; set; }

            public LogLevel LogLevel { get; set; }

            public Configuration()
            {
                HostName = string.Empty;
                LogLevel = LogLevel.Info;
            }

            public async Task Save()
            {
                // The loop test passes with retryCount at 3, 2, 1 and 0, so up to four attempts
                // are made, and each failure is followed by a 250 ms pause.
                var retryCount = 3;
                while (retryCount-- >= 0)
                {
                    try
                    {
                        ApplicationData.Current.LocalSettings.Values["UdpLogger.IsEnabled"] = IsEnabled;
                        ApplicationData.Current.LocalSettings.Values["UdpLogger.Hostname"] = HostName;
                        ApplicationData.Current.LocalSettings.Values["UdpLogger.LogLevel"] = LogLevel.ToString();
                        break;
                    }
                    catch (Exception)
                    {
                        await Task.Delay(250);
                    }
                }
            }

            public void Load()
            {
                IsEnabled = (bool)ApplicationData.Current.LocalSettings.Values.GetValueOrDefault("UdpLogger.IsEnabled", false);
                HostName = (string)ApplicationData.Current.LocalSettings.Values.GetValueOrDefault("UdpLogger.Hostname", string.Empty);
                // The level is stored by name and parsed back with Enum.Parse; when the setting is
                // absent, Info's name is parsed, giving Info.
                LogLevel = (LogLevel)Enum.Parse(typeof(LogLevel), ApplicationData.Current.LocalSettings.Values.GetValueOrDefault("UdpLogger.LogLevel", LogLevel.Info).ToString());
            }

        }
        #endregion

        #region Write To Socket
        void ILogger.Log(LoggingEvent loggingEvent)
        {
            // Only queues the write, so callers never wait on the network.
            _socketOperationScheduler.Schedule(TimeSpan.MinValue, () =>
                WriteToSocket(loggingEvent)
                );
        }
        private async void WriteToSocket(LoggingEvent loggingEvent)
        {
            // Events are dropped until logging is enabled and both the socket and the writer
            // exist, for example while the constructor's load and socket build are still pending.
            if (_isEnabled && _socket != null && _writer != null)
            {
                await _writeLock.WaitAsync();
                try
                {
                    // Formatting is inside the try, so a formatter exception is discarded along
                    // with send errors, and the lock is still released.
                    string message = _formatter.Format(loggingEvent);
                    _writer.WriteBytes(Encoding.UTF8.GetBytes(message));
                    await _writer.FlushAsync();
                    // The bytes are flushed and then stored to the socket's output stream before
                    // the lock is released for the next event.
                    await _writer.StoreAsync();
                }
                catch
                {
                }
                finally
                {
                    _writeLock.Release();
                }
            }

        }

        #endregion

        string ILogger.Name
        {
            get { return "UdpLogger"; }
        }
    }
}
