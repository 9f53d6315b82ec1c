using System;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella
{
	/// <summary>
	/// Helpers to build actions.
	/// </summary>
	public static class Actions
	{
		/// <summary>
		/// An action that does nothing.
		/// </summary>
		public static readonly Action Null = () => { };

		/// <summary>
		/// Returns the given action; lets the compiler type a lambda.
		/// </summary>
		public static Action Create(Action action)
		{
			return action;
		}

		/// <summary>
		/// Returns the given action; lets the compiler type a lambda.
		/// </summary>
		public static Action<T> Create<T>(Action<T> action)
		{
			return action;
		}

		/// <summary>
		/// Returns the given asynchronous action; lets the compiler type an async lambda.
		/// </summary>
		public static ActionAsync CreateAsync(ActionAsync action)
		{
			return action;
		}

		/// <summary>
		/// Returns a disposable that runs the action once, on its first disposal.
		/// </summary>
		public static IDisposable ToDisposable(Action action)
		{
			return new DisposableAction(action);
		}
	}
}
