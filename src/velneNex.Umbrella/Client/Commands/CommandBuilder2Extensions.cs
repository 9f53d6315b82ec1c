/*
 * Fluent helpers that set a command builder's properties and return the same builder for chaining,
 * with each CanExecute overload selecting one can-execute mode and clearing the others.
 */
using System;
using System.Windows.Input;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Client.Commands
{
	public static class CommandBuilder2Extensions
	{
		/// <summary>
		/// Clears CanExecutePredicate because Build prefers it and it defaults to always true;
		/// without clearing it, the observable would be ignored.
		/// </summary>
		[Legacy("NV0034")]
		public static ICommandBuilder2<TParam> CanExecute<TParam>(this ICommandBuilder2<TParam> builder, IObservable<Boolean> canExecute)
		{
			// CanExecuteProperty is set before RaiseCanExecute is cleared, so a builder that
			// already had RaiseCanExecute logs the conflict error here.
			builder.CanExecuteProperty = canExecute;
			builder.CanExecutePredicate = null;
			builder.RaiseCanExecute = null;

			return builder;
		}
		
		/// <summary>
		/// Sets the predicate together with the observable that signals when it should be
		/// re-evaluated.
		/// </summary>
		[Legacy("NV0034")]
		public static ICommandBuilder2<TParam> CanExecute<TParam>(this ICommandBuilder2<TParam> builder, IObservable<System.Reactive.Unit> raiseCondition, Func<TParam, Boolean> canExecute)
		{
			builder.RaiseCanExecute = raiseCondition;
			builder.CanExecutePredicate = canExecute;
			builder.CanExecuteProperty = null;

			return builder;
		}
		
		[Legacy("NV0034")]
		public static ICommandBuilder2<TParam> CanExecute<TParam>(this ICommandBuilder2<TParam> builder, Func<TParam, Boolean> canExecute)
		{
			builder.CanExecutePredicate = canExecute;
			builder.RaiseCanExecute = null;
			builder.CanExecuteProperty = null;

			return builder;
		}

		[Legacy("NV0034")]
		public static ICommandBuilder2<TParam> Execute<TParam>(this ICommandBuilder2<TParam> builder, Action<TParam> action)
		{
			builder.ExecuteMethod = action;
			return builder;
		}
		
		[Legacy("NV0034")]
		public static ICommandBuilder2<TParam> Error<TParam>(this ICommandBuilder2<TParam> builder, Action<System.Exception> onError)
		{
			builder.ErrorMethod = onError;
			return builder;
		}
		
		/// <summary>
		/// Unlike the Action overload, this one appends commands to Dependencies.
		/// </summary>
		[Legacy("NV0034")]
		public static ICommandBuilder2<TParam> Execute<TParam>(this ICommandBuilder2<TParam> builder, params ICommand[] commands)
		{
			builder.Dependencies.AddRange(commands);
			return builder;
		}
		
		/// <summary>
		/// Build applies appended decorators in the order they were added.
		/// </summary>
		[Legacy("NV0034")]
		public static ICommandBuilder2<TParam> Decorator<TParam>(this ICommandBuilder2<TParam> builder, params Func<ICommand, ICommand>[] decorators)
		{
			builder.Decorators.AddRange(decorators);
			return builder;
		}
	}
}
