using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.ComponentModel;

namespace velneNex.Umbrella.WinRT.Utilities.Status
{
	/// <summary>
	/// Represents a 'Progress Source' i.e. a connected source.
	/// </summary>
	public interface IProgressSource
	{
		/// <summary>
		/// Gets an Observable of connection state changes.
		/// </summary>
		IObservable<ProgressState> StateChanged { get; }

		/// <summary>
		/// Gets an Observable of connection errors.
		/// </summary>
		IObservable<Exception> Errors { get; }
	}

	/// <summary>
	/// Represents a connected connection state aggregator, containing the connection state of
	/// <b>all</b> of its registered sources for <b>any</b> connection operation.
	/// </summary>
	public interface IStatusAggregator : IProgressSource, INotifyPropertyChanged, IDisposable
	{
		/// <summary>
		/// Registers a source for the connected status.
		/// </summary>
		/// <param name="source">
		/// The source to add.
		/// </param>
		/// <param name="mustDispose">
		/// A boolean value indicating whether the source must be disposed of. Used to control
		/// the lifespan of connection sources which should live as long as the core window infrastructure.
		/// </param>
		void AddProgressSource(IProgressSource source, bool mustDispose = false);

		/// <summary>
		/// Adds a behavior to apply to errors depending on exception type or other factors.
		/// </summary>
		/// <param name="vmFactory">
		/// The factory to create the errormessage from.
		/// </param>
		void AddBehavior(Func<IStatusAggregatorBuilder, IStatusAggregatorBuilder> vmFactory);

		/// <summary>
		/// Gets a value indicating whether the source is busy.
		/// </summary>
		bool IsBusy { get; }
	}

	/// <summary>
	/// A builder for error message behaviors depending on exception type or other factors.
	/// </summary>
	public interface IStatusAggregatorBuilder
	{
		/// <summary>
		/// Gets the collection of actions to take when an error occurs.
		/// </summary>
		/// <remarks>
		/// The actions are expected to return null if they do not support the exception;
		/// The first of the configured actions that do not return null will be the MessageBox
		/// content.
		/// </remarks>
		ICollection<Func<Exception, ErrorMessageText>> ErrorActions { get; }

		/// <summary>
		/// Gets the collection of exception types to ignore when computing the associated <see cref="ErrorText"/>.
		/// </summary>
		/// <remarks>
		/// The exceptions are still returned from the Errors observable.
		/// </remarks>
		ICollection<Type> NoMessageBoxExceptions { get; }

		/// <summary>
		/// Gets or sets a generic message.
		/// </summary>
		ErrorMessageText GenericMessage{get;set;}

		/// <summary>
		/// Gets or sets the TimeSpan during which to display a progress status.
		/// </summary>
		/// <remarks>
		/// This overrides a generic value settable from Settings; the time spans is
		/// the time taken for a busy progress source to be replaced with an idle progress source
		/// before the status aggregator displays something else than 'Busy'.
		/// </remarks>
		TimeSpan DefaultErrorDisplayWindow { get; set; }
	}

	/// <summary>
	/// Validation state of an <see cref="IProgressSource"/>
	/// </summary>
	public enum ProgressState : byte
	{
		/// <summary>
		/// Idle - no processing
		/// </summary>
		Idle,
		/// <summary>
		/// Processing
		/// </summary>
		Busy,
		/// <summary>
		/// Locating - used by some geoaware scenarios to indicate locating
		/// </summary>
		Locating
	}
}
