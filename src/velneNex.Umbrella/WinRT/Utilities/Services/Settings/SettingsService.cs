/*
 * Stores typed settings in an application data container as serialized byte arrays and exposes
 * them as observables. Reads run on the read scheduler and writes run on the write scheduler. Each
 * write stores the bytes and then pushes the raw value to a shared subject, so open GetValue
 * subscriptions see later changes without reading the store again. A missing setting that has a
 * default selector gets its default written back on the first read.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Windows.ApplicationModel;
using Windows.Storage;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Patterns.Serialization;
using velneNex.Umbrella.Services.Contract.Settings;

namespace velneNex.Umbrella.WinRT.Utilities.Services.Settings
{
    public class SettingsService : ISettingsService, IDisposable
    {
        private readonly ISerializer _serializer;
        private readonly ApplicationDataContainer _dataContainer;
        private readonly IScheduler _readScheduler;
        private readonly IScheduler _writeScheduler;

        /// <summary>
        /// The thread pool serves as both the read and the write scheduler.
        /// </summary>
        [Obsolete("Specify read and write schedulers")]
        public SettingsService(ISerializer serializer, ISchedulers schedulers, ApplicationDataContainer dataContainer)
            : this(serializer, dataContainer, schedulers.ThreadPool, schedulers.ThreadPool)
        {

        }

        /// <summary>
        /// Emits (name, value) pairs to live GetValue subscribers; SetValue pushes to it after each
        /// write.
        /// </summary>
        private readonly Subject<Tuple<string, object>> _settingsUpdate = new Subject<Tuple<string, object>>();

        public SettingsService(ISerializer serializer, ApplicationDataContainer dataContainer, IScheduler readScheduler, IScheduler writeScheduler)
        {
            _serializer = serializer;
            _dataContainer = dataContainer;
            _readScheduler = readScheduler;
            _writeScheduler = writeScheduler;
        }

        public IObservable<T> GetValue<T>(string name, Func<T> defaultSelector = null)
        {
            // The stored or default value and every later update for this name are merged into one
            // stream.
            return Observable
                .Merge(
                    AsyncValue.DeferredStart(() =>
                            {
                                object rawSettings;
                                // The stored value is cast to byte[], which is the form SetValue
                                // writes.
                                if (_dataContainer.Values.TryGetValue(name, out rawSettings))
                                {
                                    using (var stream = new MemoryStream((byte[])rawSettings))
                                    {
                                        return Tuple.Create(_serializer.Deserialize<T>(stream), false);
                                    }
                                }
                                else
                                {
                                    // The flag is true only when a selector exists. For example,
                                    // an absent name with defaultSelector = () => 5 gives (5,
                                    // true), while no selector gives (default(T), false) and
                                    // nothing is written.
                                    return Tuple.Create(
                                        defaultSelector.SelectOrDefault(b => b(), default(T)),
                                        defaultSelector != null
                                        );
                                }
                            }, _readScheduler
                            )
                    .SelectValue(v =>
                    {
                        // False means the value came from the store, or there was no selector, so
                        // it is emitted as is.
                        if (v.Item2 == false)
                        {
                            return AsyncValue.Return(v.Item1); // Already in the store
                        }
                        else
                        {
                            // The default is persisted first and then emitted. SetValue also
                            // pushes it to _settingsUpdate, so the live branch of this same
                            // subscription may receive it as well.
                            return this.SetValue(name, v.Item1).Select(_ => v.Item1).AsAsyncValue(); // Settings not found, then it needs to be stored
                        }
                    })
                    .AsObservable(),
                _settingsUpdate
                    .Where(u => u.Item1 == name)
                    .Select(u => u.Item2.Conversion().To<T>()),
                _readScheduler
                    );
        }

        public IAsyncValue<Unit> SetValue<T>(string name, T value)
        {
            var result = AsyncValue.DeferredStart(() =>
            {
                using (var memory = new MemoryStream())
                {
                    // The serializer's stream is copied into memory and disposed before its bytes
                    // are stored, so the container holds a plain byte[] under the name.
                    using (var additionalSettingsStream = _serializer.Serialize(value))
                    {
                        additionalSettingsStream.CopyTo(memory);
                    }

                    _dataContainer.Values[name] = memory.ToArray();
                }

                // The notification is sent after the store write. It carries the raw value rather
                // than the bytes, and each GetValue subscriber converts it to its own T.
                _settingsUpdate.OnNext(Tuple.Create(name, (object)value));

                return Unit.Default;
            }, _writeScheduler);

            return result;
        }

        #region IDisposable Members
        public void Dispose()
        {
            // After this call, OnNext in SetValue and new subscriptions to the subject throw
            // ObjectDisposedException.
            _settingsUpdate.Dispose();
        }
        #endregion
    }
}
