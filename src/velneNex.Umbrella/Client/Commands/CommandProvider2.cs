using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Windows.Input;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Client.Commands
{
	/// <summary>
	/// A new and easy way to stores commands, either created or not. Like the <see cref="CommandProvider"/>, this class
	/// is NOT thread safe.
	/// </summary>

    public class CommandProvider2 : IDisposable
    {
        /// <summary>
        /// Static and shared by every provider; the overloads without an error handler call it
        /// directly, so it must be set before any such command fails.
        /// </summary>
        [Obsolete("You should always define OnError")]
        public static Action<Exception> DefaultErrorHandler;

        /// <summary>
        /// Both flags default to true for every provider; they are static, so changing one affects
        /// all instances in the process.
        /// </summary>
        static CommandProvider2()
        {
            AllowUIThreadCreation = true;
            DisableEventThreadCapture = true;
        }

        /// <summary>
        /// True if we allow for UI Thread command creation. This can be a huge performance drain on the UI
        /// </summary>
        public static bool AllowUIThreadCreation { get; set; }

		/// <summary>
		/// This is very important, as most people will create it a page level, in a UI thread. Default is true
		/// </summary>
		public static bool DisableEventThreadCapture { get; set; }

		private readonly SynchronizedDictionary<string, ICommand> _commands = new SynchronizedDictionary<string, ICommand>();
        private readonly Action<string> _onCreation;
        private readonly Subject<IAsyncCommand2> _registeredCommands = new Subject<IAsyncCommand2>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="schedulers"></param>
        /// <param name="onCreation">An action called everytime a command is created. Can be used for debugging purpose</param>
        public CommandProvider2(ISchedulers schedulers, Action<string> onCreation = null)
        {
            Schedulers = schedulers;
            _onCreation = onCreation;
        }

        /// <summary>
        /// The schedulers used as the default ones when constructing all the commands.
        /// </summary>
        public ISchedulers Schedulers { get; private set; }

	    /// <summary>
		/// An observable with the new commands is registration
		/// </summary>
	    public IObservable<IAsyncCommand2> NewRegisteredCommands
	    {
		    // A hot subject: subscribers see only commands built after they subscribe, never ones
		    // already in the cache.
		    get { return _registeredCommands; }
	    }

	    /// <summary>
		/// Get the current commands always registered
		/// </summary>
	    public IEnumerable<KeyValuePair<string, ICommand>> RegisteredCommands
	    {
		    // A locked snapshot copy, so callers can enumerate it while commands are still being
		    // added.
		    get { return _commands.ToArrayLocked(); }
	    }

	    /// <summary>
	    /// Get or create a async command based on a name. Calling it twice with the same name will return the same command.
	    /// </summary>
	    /// <param name="commandName">The name of this command. WARNING: this name should be unique.</param>
	    /// <param name="commands">Those commands will be executed right after the generated delegate. Useful for waiting all the batched commands to be completed.</param>
	    /// <returns>A generated command object.</returns>
		[Legacy("NV0034")]
		public ICommand Get(string commandName, params ICommand[] commands)
			=> CreateCommand(commandName, () => new ReactiveAsyncCommand<object, Unit>(commandName,
					Schedulers.Immediate, Schedulers.Dispatcher, Observable.Empty<bool>(), async (param, ct) => Unit.Default, Actions<Unit>.Null, async (err, ct) => { }, commands));

	    /// <summary>
	    /// Get or create a async command based on a name. Calling it twice with the same name will return the same command.
	    /// </summary>
	    /// <param name="commandName">The name of this command. WARNING: this name should be unique.</param>
	    /// <param name="action">Specify the delegate to execute.</param>
	    /// <returns>A generated command object.</returns>
		[Legacy("NV0034")]
		[Obsolete("You should always define OnError")]
        public ICommand Get(string commandName, Action action)
            => CreateCommand(commandName, () => new ReactiveAsyncCommand<object, Unit>(commandName, Schedulers.Immediate, Schedulers.Dispatcher, Observable.Empty<bool>(), async (param, ct) => { action(); return Unit.Default; }, Actions<Unit>.Null, async (err, ct) => DefaultErrorHandler(err)));

        /// <summary>
        /// Get or create a async command based on a name. Calling it twice with the same name will return the same command.
        /// </summary>
        /// <param name="commandName">The name of this command. WARNING: this name should be unique.</param>
        /// <param name="action">Specify the delegate to execute.</param>
        /// <param name="onError">The handler when the command failed</param>
        /// <returns>A generated command object.</returns>
		[Legacy("NV0034")]
		public ICommand Get(string commandName, Action action, Action<Exception> onError)
            => CreateCommand(commandName, () => new ReactiveAsyncCommand<object, Unit>(commandName, Schedulers.Immediate, Schedulers.Dispatcher, Observable.Empty<bool>(), async (param, ct) => { action(); return Unit.Default; }, Actions<Unit>.Null, async (err, ct) => onError(err)));

		/// <summary>
		/// Get or create a async command based on a name. Calling it twice with the same name will return the same command.
		/// WARNING: this method is NOT thread safe.
		/// </summary>
		/// <param name="commandName">The name of this command. WARNING: this name should be unique.</param>
		/// <param name="factory">A factory to customize the deletage.</param>
		/// <returns>A generated command</returns>
		[Legacy("NV0034")]
		public ICommand Get(string commandName, Func<ICommandBuilder2<object>, ICommandBuilder2<object>> factory)
        {
            // The builder starts with the shared DefaultErrorHandler, which may be null; the
            // factory is expected to replace it through the builder when it sets its own error
            // handling.
            var builder = new CommandBuilder2<object>(commandName, Schedulers) { ErrorMethod = DefaultErrorHandler };
            // The builder is made on every call, but the factory only runs when the name is not
            // cached yet, so a factory passed for an existing name is ignored.
            return CreateCommand(commandName, () => factory(builder).Build());
        }

		/// <summary>
		/// Get or create a async command based on a name. Calling it twice with the same name will return the same command.
		/// </summary>
		/// <param name="commandName">The name of this command. WARNING: this name should be unique.</param>
		/// <param name="action">Specify the delegate to execute.</param>
		/// <returns>A generated command object.</returns>
		[Legacy("NV0034")]
		[Obsolete("You should always define OnError")]
		public ICommand Get<TParam>(string commandName, Action<TParam> action)
            => CreateCommand(commandName, () => new ReactiveAsyncCommand<TParam, Unit>(commandName, Schedulers.Immediate, Schedulers.Dispatcher, Observable.Empty<bool>(), async (param, ct) => { action(param); return Unit.Default; }, Actions<Unit>.Null, async (err, ct) => DefaultErrorHandler(err)));

		/// <summary>
		/// Get or create a async command based on a name. Calling it twice with the same name will return the same command.
		/// </summary>
		/// <param name="commandName">The name of this command. WARNING: this name should be unique.</param>
		/// <param name="action">Specify the delegate to execute.</param>
		/// <param name="onError">The handler when the command failed</param>
		/// <returns>A generated command object.</returns>
		[Legacy("NV0034")]
		public ICommand Get<TParam>(string commandName, Action<TParam> action, Action<Exception> onError)
            => CreateCommand(commandName, () => new ReactiveAsyncCommand<TParam, Unit>(commandName, Schedulers.Immediate, Schedulers.Dispatcher, Observable.Empty<bool>(), async (param, ct) => { action(param); return Unit.Default; }, Actions<Unit>.Null, async (err, ct) => onError(err)));

		/// <summary>
		/// Get or create a async command based on a name. Calling it twice with the same name will return the same command.
		/// </summary>
		/// <param name="commandName">The name of this command. WARNING: this name should be unique.</param>
		/// <param name="factory">A factory to customize the deletage.</param>
		/// <returns>A generated command</returns>
		[Legacy("NV0034")]
		public ICommand Get<TParam>(string commandName, Func<ICommandBuilder2<TParam>, ICommandBuilder2<TParam>> factory)
        {
            var builder = new CommandBuilder2<TParam>(commandName, Schedulers) { ErrorMethod = DefaultErrorHandler };
            return CreateCommand(commandName, () => factory(builder).Build());
        }

        /// <summary>
        /// Get or create an async command based on a name.
        /// WARNING: this method is NOT thread safe.
        /// </summary>
        /// <typeparam name="TParam">The type of the object sent to the command</typeparam>
        /// <typeparam name="TResult">The type of the object the command will return</typeparam>
        /// <param name="commandName">The name of this command. WARNING: this name should be unique.</param>
        /// <param name="factory">A factory to customize the deletage.</param>
        /// <returns>A async command</returns>
        public IAsyncCommand2 CreateAsync<TParam, TResult>(string commandName, Func<IAsyncCommandBuilder2<TParam, TResult>, IAsyncCommandBuilder2<TParam, TResult>> factory)
        {
            var builder = new AsyncCommandBuilder2<TParam, TResult>(commandName, Schedulers) { ErrorMethod = DefaultErrorHandler };
            // Passing register as false means CreateAsync builds a fresh command on each call and
            // replaces the stored one, unlike GetAsync which reuses the cached command for the
            // name.
            return CreateAsyncCommand(commandName, () => factory(builder).Build(), () => builder.GlobalExecutionNotification, false);
        }

        /// <summary>
        /// Get or create an async command based on a name.
        /// WARNING: this method is NOT thread safe.
        /// </summary>
        /// <typeparam name="TParam">The type of the object sent to the command</typeparam>
        /// <typeparam name="TResult">The type of the object the command will return</typeparam>
        /// <param name="commandName">The name of this command. WARNING: this name should be unique.</param>
        /// <param name="factory">A factory to customize the deletage.</param>
        /// <returns>A async command</returns>
        public IAsyncCommand2 GetAsync<TParam, TResult>(string commandName, Func<IAsyncCommandBuilder2<TParam, TResult>, IAsyncCommandBuilder2<TParam, TResult>> factory)
        {
            var builder = new AsyncCommandBuilder2<TParam, TResult>(commandName, Schedulers) { ErrorMethod = DefaultErrorHandler };
            return CreateAsyncCommand(commandName, () => factory(builder).Build(), () => builder.GlobalExecutionNotification);
        }

        /// <summary>
        /// Same as <see cref="GetAsync{TParam,TResult}"/>, without an explicit TParam. Use this overload if the delegate does not need
        /// an input
        /// </summary>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="commandName"></param>
        /// <param name="factory"></param>
        /// <returns></returns>
        public IAsyncCommand2 GetAsync<TResult>(string commandName, Func<IAsyncCommandBuilder2<object, TResult>, IAsyncCommandBuilder2<object, TResult>> factory)
        {
            var builder = new AsyncCommandBuilder2<object, TResult>(commandName, Schedulers) { ErrorMethod = DefaultErrorHandler };
            return CreateAsyncCommand(commandName, () => factory(builder).Build(), () => builder.GlobalExecutionNotification);
        }

        /// <summary>
        /// register defaults to true so the cached path is the normal one; only CreateAsync opts
        /// out.
        /// </summary>
        private IAsyncCommand2 CreateAsyncCommand(string commandName, Func<IAsyncCommand2> builder, Func<bool> globalRegister, bool register = true)
            => CreateCommand(commandName, () =>
            {
                var newCommand = builder();
                // The announcement happens only inside the factory, so listeners hear of a command
                // once, when it is first built for a cached name; a later Get for the same name
                // returns the command silently.
                if (globalRegister())
                    _registeredCommands.OnNext(newCommand);
                return newCommand;
            }, register);

        /// <summary>
        /// Call the <paramref name="builder"/> method to create a single unique instance of a command for this class instance
        /// </summary>
        /// <typeparam name="T">The type of the command to build</typeparam>
        /// <param name="propertyName">The name of the command</param>
        /// <param name="builder">The factory method to generat the command.</param>
        /// <param name="register">True if we need to register this command. Almost all commands should be registered</param>
        /// <returns>The unique command for the current instance of this class for the name <paramref name="propertyName"/></returns>
		private T CreateCommand<T>(string propertyName, Func<T> builder, bool register = true) where T : ICommand
        {
            ICommand command = null;

            // Called on every request, including ones answered from the cache, so it counts
            // lookups rather than actual constructions.
            _onCreation?.Invoke(propertyName);

            if (register)
            {
                // The first delegate is a lookup and the second builds and stores the command
                // under the same write lock, so a name already present returns the cached command
                // and the builder runs only for a new name. Any announcement made inside the
                // builder happens while that lock is held.
                _commands.Lock.Write(c => c.TryGetValue(propertyName, out command),
                    c => command = c[propertyName] = (ICommand)builder());
            }
            else
            {
                // Without registration the cache is bypassed: the builder runs on every call and
                // its result overwrites whatever was stored under the name, so a second call never
                // returns the first instance, though the latest one is still disposed with the
                // provider.
                command = _commands[propertyName] = (ICommand)builder();
            }

            // The stored value is an ICommand; asking for a name first created with a different
            // command type makes this cast throw.
            return (T)command;
        }

        public void Dispose()
        {
			// Completing the subject first tells listeners that no further commands will be
			// announced before the commands themselves go away.
			_registeredCommands.OnCompleted();
			// Only commands that implement IDisposable are disposed; the read lock keeps the set
			// stable while iterating. The entries stay in the dictionary afterwards.
			_commands.Lock.Read(c => c.Select(x => x.Value).OfType<IDisposable>().ForEach(command => command.Dispose()));
            // Disposed last, after OnCompleted has been sent, so subscribers receive the
            // completion rather than having the subject torn down under them.
            _registeredCommands.Dispose();
        }
    }
}
