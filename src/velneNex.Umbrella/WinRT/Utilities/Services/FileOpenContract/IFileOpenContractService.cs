using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using Windows.Storage;

namespace velneNex.Umbrella.WinRT.Utilities.Services.FileOpenContract
{
	/// <summary>
	/// Used to define which are the supported extensions by streams added via
	/// binding actions on file named; each file opened will have a supported-extension
	/// associated extension.
	/// </summary>
	/// <remarks>
	/// The value to be bound must be a <see cref="System.IO.Stream"/>.
	/// </remarks>
	public interface IFileOpenContractService
	{
		/// <summary>
		/// Gets the collection of accepted file extensions.
		/// </summary>
		IEnumerable<string> AcceptedExtensions { get; }

		/// <summary>
		/// Adds a given storage file to the bound file collection.
		/// </summary>
		/// <param name="id">
		/// The unique human readable identifier of the storage file.
		/// </param>
		/// <param name="file">
		/// The storage file to add.
		/// </param>
		void AddFile(string id, IStorageFile file);

		/// <summary>
		/// Adds a given storage file to the bound file collection.
		/// </summary>
		/// <param name="id">
		/// The unique human readable identifier of the storage file.
		/// </param>
		/// <param name="storageFile">
		/// The storage file to add.
		/// </param>
		/// <param name="useCachefileUpdater">
		/// Whether to register the file as Cache Updater capable.
		/// </param>
		IAsyncValue<Unit> AddFile(string id, IStorageFile storageFile, bool useCachefileUpdater);

		/// <summary>
		/// Gets whether multiple file-opening are allowed during opening management.
		/// </summary>
		bool AllowMultiple { get; }

		/// <summary>
		/// An observable of file removals.
		/// </summary>
		IObservable<string> FileRemoved { get; }

		/// <summary>  
		/// Removes a storage file from the bound file collection.
		/// </summary>
		/// <param name="id">
		/// The unique human readable identifier of the storage file.
		/// </param>
		void RemoveFile(string id);

		/// <summary>
		/// Clear the file collection.
		/// </summary>
		void ClearFiles();

		/// <summary>
		/// Gets or sets the user-friendly title to display in OpenWith enumerations; effective only
		/// at next enumeration - already begun enumerations are unaffected.
		/// </summary>
		string Title { get; set; }

		/// <summary>
		/// The collection of files handled by the service.
		/// </summary>
		IEnumerable<string> Files { get; }
	}
}
