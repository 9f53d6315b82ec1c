/*
 * Opens a storage file, optionally letting the caller fill a dictionary of launcher options
 * through a builder callback that defaults to null.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using Windows.Storage;

namespace velneNex.Umbrella.Services.Contract.Launchers
{
	public interface IFileLauncherOptionBuilder
	{
		IDictionary<string, object> FileLauncherOptions { get; }
	}

	public interface IFileLauncherService
	{
		IAsyncValue<Unit> LaunchFile(IStorageFile storageFile, Action<IFileLauncherOptionBuilder> optionBuilder = null);
	}
}
