namespace velneNex.Umbrella.Client.Commands
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Reactive;
    using System.Reactive.Concurrency;
    using System.Reactive.Linq;
    using System.Reactive.Threading.Tasks;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Input;

    using velneNex.Umbrella.Extensions;

    using velneNex.Umbrella.Client;

    /// <summary>
    /// Extensions to the IAsyncCommandBuilder interface that allows simplified call syntax for configuring asynchronous (Task and/or async/await) commands.
    /// </summary>
    public static class AsyncCommandBuilder2Extensions
    {
        /// <summary>
        /// Defines an observable can execute state
        /// </summary>
        /// <typeparam name="TParam">
        /// Command Parameter Type
        /// </typeparam>
        /// <typeparam name="TResult">
        /// Command Result Output
        /// </typeparam>
        /// <param name="builder">
        /// Command Builder
        /// </param>
        /// <param name="canExecute">
        /// Can Execute action
        /// </param>
        /// <returns>
        /// The builder
        /// </returns>
        public static IAsyncCommandBuilder2<TParam, TResult> CanExecute<TParam, TResult>(this IAsyncCommandBuilder2<TParam, TResult> builder, IObservable<bool> canExecute)
        {
            // The three can-execute styles exclude each other. Setting one clears the other two,
            // so the last CanExecute call in a chain decides the behaviour.
            builder.CanExecuteProperty = canExecute;
            builder.RaiseCanExecute = null;
            builder.CanExecutePredicate = null;

            return builder;
        }

        /// <summary>
        /// Defines the global command execution notification setting
        /// </summary>
        /// <typeparam name="TParam">
        /// Command Parameter Type
        /// </typeparam>
        /// <typeparam name="TResult">
        /// Command Result Output
        /// </typeparam>
        /// <param name="builder">
        /// Command Builder
        /// </param>
        /// <param name="enabled">
        /// Indicates whether global command execution notifications will be enabled or disabled.
        /// </param>
        /// <returns>
        /// The builder
        /// </returns>
        public static IAsyncCommandBuilder2<TParam, TResult> GlobalExecutionNotification<TParam, TResult>(this IAsyncCommandBuilder2<TParam, TResult> builder, bool enabled)
        {
            // Applies only to this command; the last call in the chain wins.
            builder.GlobalExecutionNotification = enabled;
            return builder;
        }

        /// <summary>
        /// A functional can execute action with a trigger for indicating reevaluation
        /// </summary>
        /// <typeparam name="TParam">
        /// Command Parameter Type
        /// </typeparam>
        /// <typeparam name="TResult">
        /// Command Result Output
        /// </typeparam>
        /// <param name="builder">
        /// Command Builder
        /// </param>
        /// <param name="raiseCanExecute">
        /// Can Execute invalidation trigger. In the raised notification, you are allowed to return a <see cref="Unit"/> value.
        /// </param>
        /// <param name="canExecute">
        /// Can Execute action
        /// </param>
        /// <returns>
        /// The builder
        /// </returns>
        public static IAsyncCommandBuilder2<TParam, TResult> CanExecute<TParam, TResult>(this IAsyncCommandBuilder2<TParam, TResult> builder, IObservable<Unit> raiseCanExecute, Func<TParam, bool> canExecute)
        {
            // The predicate is kept alongside its trigger; each value on raiseCanExecute marks the
            // predicate for reevaluation. The observable state from another overload is cleared.
            builder.RaiseCanExecute = raiseCanExecute;
            builder.CanExecutePredicate = canExecute;
            builder.CanExecuteProperty = null;

            return builder;
        }

        /// <summary>
        /// A functional can execute action without a trigger for indicating reevaluation
        /// </summary>
        /// <typeparam name="TParam">
        /// Command Parameter Type
        /// </typeparam>
        /// <typeparam name="TResult">
        /// Command Result Output
        /// </typeparam>
        /// <param name="builder">
        /// Command Builder
        /// </param>
        /// <param name="canExecute">
        /// Can Execute action
        /// </param>
        /// <returns>
        /// The builder
        /// </returns>
        public static IAsyncCommandBuilder2<TParam, TResult> CanExecute<TParam, TResult>(this IAsyncCommandBuilder2<TParam, TResult> builder, Func<TParam, bool> canExecute)
        {
            // Without a trigger, the predicate is only reevaluated when something else asks for
            // it. Both the trigger and the observable state are cleared so an earlier overload
            // does not stay active.
            builder.CanExecutePredicate = canExecute;
            builder.RaiseCanExecute = null;
            builder.CanExecuteProperty = null;

            return builder;
        }

        /// <summary>
        /// A functional call back hook that supports typed anonymous configuration scenarios that do not set any command parameters
        /// </summary>
        /// <typeparam name="TParam">
        /// Command Parameter Type
        /// </typeparam>
        /// <typeparam name="TResult">
        /// Command Result Output
        /// </typeparam>
        /// <param name="builder">
        /// Command Builder
        /// </param>
        /// <param name="action">
        /// Execute action on the command output
        /// </param>
        /// <returns>
        /// The builder
        /// </returns>
        public static IAsyncCommandBuilder2<TParam, TResult> Callback<TParam, TResult>(this IAsyncCommandBuilder2<TParam, TResult> builder, Action<TResult> action)
        {
            // Replaces any callback set before, so only the last Callback(Action) call in a chain
            // takes effect.
            builder.ExecuteMethod = action;
            return builder;
        }

        /// <summary>
        /// An error hook that executes an action when the async command fails.
        /// </summary>
        /// <typeparam name="TParam">
        /// Command Parameter Type
        /// </typeparam>
        /// <typeparam name="TResult">
        /// Command Result Output
        /// </typeparam>
        /// <param name="builder">
        /// Command Builder
        /// </param>
        /// <param name="onError">
        /// Error action hook
        /// </param>
        /// <returns>
        /// The builder
        /// </returns>
        public static IAsyncCommandBuilder2<TParam, TResult> Error<TParam, TResult>(this IAsyncCommandBuilder2<TParam, TResult> builder, Action<Exception> onError)
        {
            // Replaces any synchronous error hook set before; the last Error call wins.
            builder.ErrorMethod = onError;
            return builder;
        }

        /// <summary>
        /// An error hook that executes an asynchronous task when the async command fails.
        /// </summary>
        /// <typeparam name="TParam">
        /// Command Parameter Type
        /// </typeparam>
        /// <typeparam name="TResult">
        /// Command Result Output
        /// </typeparam>
        /// <param name="builder">
        /// Command Builder
        /// </param>
        /// <param name="asyncErrorHandlerFactory">
        /// Error hook method with an parameter indicating the error that occurred and an output that will be finished to determine when the error operation completed.
        /// </param>
        /// <returns>
        /// The builder
        /// </returns>
        [Obsolete("Usage of ErrorAsync() with IAsyncValue<Unit> has been deprecated because it caused issues with the resources validation code in applications. Any app updating Umbrella must transform existing ErrorAsync() calls to use the Task-based overloads.", true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static IAsyncCommandBuilder2<TParam, TResult> ErrorAsync<TParam, TResult>(
            this IAsyncCommandBuilder2<TParam, TResult> builder,
            Func<Exception, IAsyncValue<Unit>> asyncErrorHandlerFactory)
        {
#pragma warning disable 612,618
            // The legacy handler result is read as an observable and only its first element is
            // awaited. A handler that completes empty still finishes the error phase with
            // default(Unit). Cancelling ct abandons the wait without cancelling the handler's own
            // work.
            builder.AsyncErrorHandlerFactory = (err, ct) => ((IObservable<Unit>)asyncErrorHandlerFactory(err)).FirstOrDefaultAsync(ct, default(Unit));
#pragma warning restore 612,618

            return builder;
        }

        /// <summary>
        /// An error hook that executes an asynchronous task when the async command fails.
        /// </summary>
        /// <typeparam name="TParam">
        /// Command Parameter Type
        /// </typeparam>
        /// <typeparam name="TResult">
        /// Command Result Output
        /// </typeparam>
        /// <param name="builder">
        /// Command Builder
        /// </param>
        /// <param name="asyncErrorHandlerFactory">
        /// Error hook method with an parameter indicating the error that occurred and an output that will be finished to determine when the error operation completed.
        /// </param>
        /// <returns>
        /// The builder
        /// </returns>
        [LegacyAttribute("NV0047")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters", MessageId = "ct", Justification = "FROZEN")]
        public static IAsyncCommandBuilder2<TParam, TResult> ErrorAsync<TParam, TResult>(this IAsyncCommandBuilder2<TParam, TResult> builder, Func<Exception, Task> asyncErrorHandlerFactory)
        {
            // The cancellation token is dropped because this handler takes none, so the error
            // handling it starts cannot be cancelled by the command.
            builder.AsyncErrorHandlerFactory = (e, ct) => asyncErrorHandlerFactory(e);
            return builder;
        }

        /// <summary>
        /// An error hook that executes an asynchronous task when the async command fails.
        /// </summary>
        /// <typeparam name="TParam">
        /// Command Parameter Type
        /// </typeparam>
        /// <typeparam name="TResult">
        /// Command Result Output
        /// </typeparam>
        /// <param name="builder">
        /// Command Builder
        /// </param>
        /// <param name="asyncErrorHandlerFactory">
        /// Error hook method with an parameter indicating the error that occurred and an output that will be finished to determine when the error operation completed.
        /// </param>
        /// <returns>
        /// The builder
        /// </returns>
        public static IAsyncCommandBuilder2<TParam, TResult> ErrorAsync<TParam, TResult>(
            this IAsyncCommandBuilder2<TParam, TResult> builder,
            Func<Exception, CancellationToken, Task> asyncErrorHandlerFactory)
        {
            // Overwrites any async error handler from the other ErrorAsync overloads; only one
            // async handler is kept.
            builder.AsyncErrorHandlerFactory = asyncErrorHandlerFactory;

            return builder;
        }

        /// <summary>
        /// An execution completion hook that invokes a command when the async operation finishes
        /// </summary>
        /// <typeparam name="TParam">
        /// Command Parameter Type
        /// </typeparam>
        /// <typeparam name="TResult">
        /// Command Result Output
        /// </typeparam>
        /// <param name="builder">
        /// Command Builder
        /// </param>
        /// <param name="dependency">
        /// A command dependency that executes upon completion of the async command
        /// </param>
        /// <returns>
        /// The builder
        /// </returns>
        public static IAsyncCommandBuilder2<TParam, TResult> Callback<TParam, TResult>(this IAsyncCommandBuilder2<TParam, TResult> builder, params ICommand[] dependency)
        {
            // Appends rather than replaces, so repeated calls add more dependent commands. Passing
            // no arguments adds nothing.
            builder.Dependencies.AddRange(dependency);
            return builder;
        }

        /// <summary>
        /// A decorator hook that wraps the async operation in a given one or many decorators
        /// </summary>
        /// <typeparam name="TParam">
        /// Command Parameter Type
        /// </typeparam>
        /// <typeparam name="TResult">
        /// Command Result Output
        /// </typeparam>
        /// <param name="builder">
        /// Command Builder
        /// </param>
        /// <param name="decorators">
        /// Command decorators in the order in which they should be applied.
        /// </param>
        /// <returns>
        /// The builder
        /// </returns>
        public static IAsyncCommandBuilder2<TParam, TResult> Decorator<TParam, TResult>(this IAsyncCommandBuilder2<TParam, TResult> builder, params Func<IAsyncCommand2, IAsyncCommand2>[] decorators)
        {
            // Appends in argument order after any decorators added earlier, so the order of calls
            // across the chain counts.
            builder.Decorators.AddRange(decorators);
            return builder;
        }

        /// <summary>
        /// Defines the command operation to execute given execution parameters.
        /// </summary>
        /// <typeparam name="TParam">
        /// Command Parameter Type
        /// </typeparam>
        /// <typeparam name="TResult">
        /// Command Result Output
        /// </typeparam>
        /// <param name="builder">
        /// Command Builder
        /// </param>
        /// <param name="source">
        /// The source operation to execute.
        /// </param>
        /// <param name="valueOnEmpty">
        /// Value to yield when the observable completes without a value.
        /// </param>
        /// <returns>
        /// The builder
        /// </returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static IAsyncCommandBuilder2<TParam, TResult> Execute<TParam, TResult>(this IAsyncCommandBuilder2<TParam, TResult> builder, Func<TParam, IAsyncValue<TResult>> source, TResult valueOnEmpty = default(TResult))
        {
            // Awaits only the first value of the observable; if it completes with no value, the
            // command yields valueOnEmpty. Cancelling ct abandons the wait rather than the
            // underlying source.
            builder.Source = async (param, ct) => await source(param).FirstOrDefaultAsync(ct, valueOnEmpty);
            return builder;
        }

        /// <summary>
        /// Defines the command operation to execute given execution parameters.
        /// </summary>
        /// <typeparam name="TParam">
        /// Command Parameter Type
        /// </typeparam>
        /// <typeparam name="TResult">
        /// Command Result Output
        /// </typeparam>
        /// <param name="builder">
        /// Command Builder
        /// </param>
        /// <param name="source">
        /// The source operation to execute.
        /// </param>
        /// <returns>
        /// The builder
        /// </returns>
        public static IAsyncCommandBuilder2<TParam, TResult> Execute<TParam, TResult>(this IAsyncCommandBuilder2<TParam, TResult> builder, Func<TParam, CancellationToken, Task<TResult>> source)
        {
            builder.Source = source;
            return builder;
        }

        /// <summary>
        /// Defines the command operation to execute given execution parameters.
        /// </summary>
        /// <typeparam name="TParam">
        /// Command Parameter Type
        /// </typeparam>
        /// <typeparam name="TResult">
        /// Command Result Output
        /// </typeparam>
        /// <param name="builder">
        /// Command Builder
        /// </param>
        /// <param name="source">
        /// The source operation to execute.
        /// </param>
        /// <param name="scheduler">
        /// The scheduler on which the operation executes.
        /// </param>
        /// <returns>
        /// The builder
        /// </returns>
        [SuppressMessage("Microsoft.Reliability", "CA2007:ConfigureAwait", Justification = "Delegated in nature")]
        public static IAsyncCommandBuilder2<TParam, TResult> Execute<TParam, TResult>(this IAsyncCommandBuilder2<TParam, TResult> builder, Func<TParam, CancellationToken, Task<TResult>> source, IScheduler scheduler)
        {
            // The scheduler hands its own token (ct2) to the source, and that token is used in
            // place of ct. Cancellation of the command therefore reaches the source only through
            // scheduler.Run's linking of ct to ct2.
            builder.Source = ((param, ct) => scheduler.Run(ct2 => source(param, ct2), ct));
            return builder;
        }

        /// <summary>
        /// Defines the command operation to execute given execution parameters.
        /// </summary>
        /// <typeparam name="TParam">
        /// Command Parameter Type
        /// </typeparam>
        /// <typeparam name="TResult">
        /// Command Result Output
        /// </typeparam>
        /// <param name="builder">
        /// Command Builder
        /// </param>
        /// <param name="source">
        /// The source operation to execute.
        /// </param>
        /// <param name="scheduler">
        /// The scheduler on which the operation executes.
        /// </param>
        /// <returns>
        /// The builder
        /// </returns>
        public static IAsyncCommandBuilder2<TParam, TResult> Execute<TParam, TResult>(this IAsyncCommandBuilder2<TParam, TResult> builder, Func<TParam, CancellationToken, Task> source, IScheduler scheduler)
        {
            builder.Source = async (param, ct) =>
            {
                // A non-generic Task source is adapted to Task<TResult> so it can fill
                // builder.Source; the command result is always default(TResult), for example null
                // for a reference type or 0 for int.
                return await scheduler.Run(async c =>
                {
                    await source(param, c);
                    return default(TResult);
                }, ct);
            };

            return builder;
        }

        /// <summary>
        /// Defines the command operation to execute given execution parameters and an empty result
        /// </summary>
        /// <typeparam name="TParam">
        /// Command Parameter Type
        /// </typeparam>
        /// <typeparam name="TResult">
        /// Command Result Output
        /// </typeparam>
        /// <param name="builder">
        /// Command Builder
        /// </param>
        /// <param name="source">
        /// The source operation to execute.
        /// </param>
        /// <returns>
        /// The builder
        /// </returns>
        public static IAsyncCommandBuilder2<TParam, TResult> Execute<TParam, TResult>(
            this IAsyncCommandBuilder2<TParam, TResult> builder,
            Func<TParam, CancellationToken, Task> source)
        {
            builder.Source =
                async (param, ct) =>
                    {
                        // Any exception from the source propagates before the default result is
                        // returned, so error hooks see the original failure.
                        await source(param, ct);

                        // Callbacks receive default(TResult) because the source yields no value.
                        return default(TResult);
                    };

            return builder;
        }

        /// <summary>
        /// Defines the command operation to execute given execution parameters.
        /// </summary>
        /// <typeparam name="TParam">
        /// Command Parameter Type
        /// </typeparam>
        /// <typeparam name="TResult">
        /// Command Result Output
        /// </typeparam>
        /// <param name="builder">
        /// Command Builder
        /// </param>
        /// <param name="source">
        /// The source operation to execute.
        /// </param>
        /// <returns>
        /// The builder
        /// </returns>
        [LegacyAttribute("NV0047")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters", MessageId = "ct", Justification = "API completion for existing method")]
        public static IAsyncCommandBuilder2<TParam, TResult> Execute<TParam, TResult>(this IAsyncCommandBuilder2<TParam, TResult> builder, Func<TParam, Task<TResult>> source)
        {
            // The token is ignored; a command built this way cannot cancel its own work.
            builder.Source = (param, ct) => source(param);
            return builder;
        }

        /// <summary>
        /// Defines the command operation to execute given execution parameters.
        /// </summary>
        /// <typeparam name="TParam">
        /// Command Parameter Type
        /// </typeparam>
        /// <typeparam name="TResult">
        /// Command Result Output
        /// </typeparam>
        /// <param name="builder">
        /// Command Builder
        /// </param>
        /// <param name="source">
        /// The source operation to execute.
        /// </param>
        /// <param name="scheduler">
        /// The scheduler on which the operation executes.
        /// </param>
        /// <returns>
        /// The builder
        /// </returns>
        [LegacyAttribute("NV0047")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressMessage("Microsoft.Reliability", "CA2007:ConfigureAwait", Justification = "Delegated in nature")]
        public static IAsyncCommandBuilder2<TParam, TResult> Execute<TParam, TResult>(this IAsyncCommandBuilder2<TParam, TResult> builder, Func<TParam, Task<TResult>> source, IScheduler scheduler)
        {
            // The source takes no token, so ct only affects the scheduler's wait; once started,
            // the source runs to completion even if the command is cancelled.
            builder.Source = (param, ct) => scheduler.Run(ct2 => source(param), ct);
            return builder;
        }

        /// <summary>
        /// Defines the command operation to execute given execution parameters.
        /// </summary>
        /// <typeparam name="TParam">
        /// Command Parameter Type
        /// </typeparam>
        /// <typeparam name="TResult">
        /// Command Result Output
        /// </typeparam>
        /// <param name="builder">
        /// Command Builder
        /// </param>
        /// <param name="source">
        /// The source operation to execute.
        /// </param>
        /// <param name="scheduler">
        /// The scheduler on which the operation executes.
        /// </param>
        /// <returns>
        /// The builder
        /// </returns>
        [LegacyAttribute("NV0047")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressMessage("Microsoft.Reliability", "CA2007:ConfigureAwait", Justification = "Delegated in nature")]
        public static IAsyncCommandBuilder2<TParam, TResult> Execute<TParam, TResult>(
            this IAsyncCommandBuilder2<TParam, TResult> builder,
            Func<TParam, Task> source,
            IScheduler scheduler)
        {
            builder.Source =
                async (param, ct) =>
                    {
                        // Same adaptation as the token-taking overload, but the scheduler's token
                        // c is never passed to the source, so the work itself cannot be cancelled.
                        return await scheduler.Run(async c =>
                            {
                                await source(param);
                                return default(TResult);
                            }, ct);
                    };

            return builder;
        }

        /// <summary>
        /// Defines the command operation to execute given execution parameters and an empty result
        /// </summary>
        /// <typeparam name="TParam">
        /// Command Parameter Type
        /// </typeparam>
        /// <typeparam name="TResult">
        /// Command Result Output
        /// </typeparam>
        /// <param name="builder">
        /// Command Builder
        /// </param>
        /// <param name="source">
        /// The source operation to execute.
        /// </param>
        /// <returns>
        /// The builder
        /// </returns>
        [LegacyAttribute("NV0047")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters", MessageId = "ct", Justification = "API completion for existing method")]
        public static IAsyncCommandBuilder2<TParam, TResult> Execute<TParam, TResult>(
            this IAsyncCommandBuilder2<TParam, TResult> builder,
            Func<TParam, Task> source)
        {
            builder.Source =
                async (param, ct) =>
                    {
                        // The source gets no token, so cancelling the command cannot stop it.
                        await source(param);

                        // Callbacks receive default(TResult) because the source yields no value.
                        return default(TResult);
                    };

            return builder;
        }

        /// <summary>
        /// Defines the command operation to execute given execution parameters.
        /// </summary>
        /// <typeparam name="TParam">
        /// Command Parameter Type
        /// </typeparam>
        /// <typeparam name="TResult">
        /// Command Result Output
        /// </typeparam>
        /// <param name="builder">
        /// Command Builder
        /// </param>
        /// <param name="source">
        /// The source operation to execute.
        /// </param>
        /// <returns>
        /// The builder
        /// </returns>
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters", MessageId = "ct", Justification = "API completion for existing method")]
        [Obsolete("Use the overload with a scheduler")]
        public static IAsyncCommandBuilder2<TParam, TResult> Execute<TParam, TResult>(this IAsyncCommandBuilder2<TParam, TResult> builder, Func<TParam, global::Windows.Foundation.IAsyncOperation<TResult>> source)
        {
            // AsTask(ct) links the command token to the runtime operation, so cancelling the
            // command cancels the operation. The source delegate itself is invoked on whatever
            // thread executes the command.
            builder.Source = (param, ct) => source(param).AsTask(ct);
            return builder;
        }

        /// <summary>
        /// Defines the command operation to execute given execution parameters.
        /// </summary>
        /// <typeparam name="TParam">
        /// Command Parameter Type
        /// </typeparam>
        /// <typeparam name="TResult">
        /// Command Result Output
        /// </typeparam>
        /// <param name="builder">
        /// Command Builder
        /// </param>
        /// <param name="source">
        /// The source operation to execute.
        /// </param>
        /// <param name="scheduler">
        /// The scheduler on which the operation executes.
        /// </param>
        /// <returns>
        /// The builder
        /// </returns>
        [SuppressMessage("Microsoft.Reliability", "CA2007:ConfigureAwait", Justification = "Delegated in nature")]
        public static IAsyncCommandBuilder2<TParam, TResult> Execute<TParam, TResult>(this IAsyncCommandBuilder2<TParam, TResult> builder, Func<TParam, global::Windows.Foundation.IAsyncOperation<TResult>> source, IScheduler scheduler)
        {
            // The runtime operation is turned into a Task with the scheduler's token, so
            // cancelling through the scheduler also cancels the underlying IAsyncOperation.
            builder.Source = async (param, ct) => await scheduler.Run(_ => source(param).AsTask(_), ct);
            return builder;
        }

        /// <summary>
        /// Defines the command operation to execute given execution parameters.
        /// </summary>
        /// <param name="builder">
        /// Command Builder
        /// </param>
        /// <param name="source">
        /// The source operation to execute.
        /// </param>
        /// <returns>
        /// The builder
        /// </returns>
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters", MessageId = "ct", Justification = "API completion for existing method")]
        public static IAsyncCommandBuilder2<object, Unit> Execute(this IAsyncCommandBuilder2<object, Unit> builder, Func<CancellationToken, Task> source)
        {
            builder.Source = async (param, ct) =>
            {
                // The command parameter is discarded; only the token reaches the source.
                await source(ct);
                // Unit.Default stands for completion because this builder's result type is Unit.
                return Unit.Default;
            };
            
            return builder;
        }

        /// <summary>
        /// Defines the command operation to execute given execution parameters.
        /// </summary>
        /// <param name="builder">
        /// Command Builder
        /// </param>
        /// <param name="source">
        /// The source operation to execute.
        /// </param>
        /// <returns>
        /// The builder
        /// </returns>
        [LegacyAttribute("NV0047")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters", MessageId = "ct", Justification = "API completion for existing method")]
        public static IAsyncCommandBuilder2<object, Unit> Execute(this IAsyncCommandBuilder2<object, Unit> builder, Func<Task> source)
        {
            builder.Source = async (param, ct) =>
            {
                // Both the parameter and the token are discarded, so this command cannot be
                // cancelled.
                await source();
                return Unit.Default;
            };

            return builder;
        }
    }
}
