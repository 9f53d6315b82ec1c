/*
 * Exposes the picker UI handed over at activation so the app can supply files to another app's
 * file open picker. It keeps a set of the ids it has added so that ClearFiles can take them all
 * back out. Files go in directly, or through the asynchronous AddFile as a local copy registered
 * with the cached file updater. Both routes end in the synchronous AddFile, which updates the
 * picker and the set together, and RemoveFile likewise updates both. FileRemoved surfaces the
 * picker's own removal events as ids.
 */
using System;
using System.Collections.Generic;
using Windows.ApplicationModel.Activation;
using Windows.Foundation;
using Windows.Storage;
using Windows.Storage.Pickers.Provider;
using Windows.Storage.Provider;
using Windows.Storage.Streams;
using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;
using System.Reactive.Concurrency;
using System.Reactive;

namespace velneNex.Umbrella.WinRT.Utilities.Services.FileOpenContract
{
    public class FileOpenContractService : Injectable, IFileOpenContractService
    {
        private FileOpenPickerUI _pickerUI;
        private IScheduler _scheduler;
        /// <summary>
        /// Holds the ids added through this service. Adding a duplicate id leaves the set
        /// unchanged.
        /// </summary>
        private HashSet<string> _files = new HashSet<string>();

        public FileOpenContractService(FileOpenPickerActivatedEventArgs args, IScheduler scheduler)
        {
            _pickerUI = args.FileOpenPickerUI;
            _scheduler = scheduler;
        }
        public IEnumerable<string> AcceptedExtensions
        {
            get { return _pickerUI.AllowedFileTypes; }
        }

        public bool AllowMultiple
        {
            get { return _pickerUI.SelectionMode == FileSelectionMode.Multiple; }
        }

        public string Title
        {
            get
            {
                return _pickerUI.Title;
            }
            set
            {
                _pickerUI.Title = value;
            }
        }

        public void AddFile(string id, IStorageFile storageFile)
        {
            _pickerUI.AddFile(id, storageFile);
            _files.Add(id);
        }

        public IAsyncValue<Unit> AddFile(string id, IStorageFile storageFile, bool useCachefileUpdater)
        {
            return AsyncValue.FromTask(async () =>
                {
                    // With the updater, the picker gets a copy rather than the source file. The
                    // whole source is read into one buffer and written to the copy, and the copy
                    // is registered with the id as its content id and
                    // WriteActivationMode.AfterWrite.
                    if (useCachefileUpdater)
                    {
                        // GenerateUniqueName gives each source file its own local copy, even when
                        // two source files share a name.
                        var pickedFile = 
                            await ApplicationData.Current.LocalFolder.CreateFileAsync(storageFile.Name, CreationCollisionOption.GenerateUniqueName);
                        var buffer = await FileIO.ReadBufferAsync(storageFile);

                        await FileIO.WriteBufferAsync(pickedFile, buffer);

                        CachedFileUpdater.SetUpdateInformation(pickedFile, id, ReadActivationMode.NotNeeded, WriteActivationMode.AfterWrite, CachedFileOptions.RequireUpdateOnAccess);

                        //now we can add the file to the file open contract
                        AddFile(id, pickedFile);
                    }
                    else
                    {
                        AddFile(id, storageFile);
                    }
                }, _scheduler);            
        }
                        

        public void RemoveFile(string id)
        {
            _pickerUI.RemoveFile(id);
            _files.Remove(id);
        }

        /// <summary>
        /// Removes every file this service added from the picker.
        /// </summary>
        public void ClearFiles()
        {
            // Iterates over a snapshot because RemoveFile deletes from _files, and changing a
            // HashSet while enumerating it throws InvalidOperationException.
            foreach (var id in new List<string>(_files))
            {
                RemoveFile(id);
            }
        }

        public IEnumerable<string> Files
        {
            // Returns the set itself, not a copy, so callers see later additions and removals.
            get { return _files; }
        }

        public IObservable<string> FileRemoved
        {
            get
            {
                // Each subscription attaches its own handler to the picker's FileRemoved event and
                // yields only the id of the removed file.
                return Observable.FromEventPattern<TypedEventHandler<FileOpenPickerUI, FileRemovedEventArgs>, FileRemovedEventArgs>
                    (h => _pickerUI.FileRemoved += h, h => _pickerUI.FileRemoved -= h, _scheduler)
                    .Select(e => e.EventArgs.Id);
            }
        }
    }
}
