using System;

namespace velneNex.Umbrella.Threading
{
	/// <summary>
	/// Runs code on a protected state while holding its lock. The lock is re-entrant: a writer scope
	/// may be opened inside a reader scope on the same thread.
	/// </summary>
	public interface ISynchronizableLock<T>
	{
		/// <summary>
		/// Runs the function on the state under the read lock and returns its result.
		/// </summary>
		TResult Read<TResult>(Func<T, TResult> read);

		/// <summary>
		/// Runs the action on the state under the read lock.
		/// </summary>
		void Read(Action<T> read);

		/// <summary>
		/// Runs the function on the state under the write lock and returns its result.
		/// </summary>
		TResult Write<TResult>(Func<T, TResult> write);

		/// <summary>
		/// Runs the action on the state under the write lock.
		/// </summary>
		void Write(Action<T> write);

		/// <summary>
		/// Runs the read function; when it returns false, runs the write action, both under the write
		/// lock so that nothing changes between them.
		/// </summary>
		void Write(Func<T, bool> tryRead, Action<T> write);

		/// <summary>
		/// Takes the read lock until the returned scope is disposed.
		/// </summary>
		IDisposable CreateReaderScope();

		/// <summary>
		/// Takes the write lock until the returned scope is disposed.
		/// </summary>
		IDisposable CreateWriterScope();
	}
}
