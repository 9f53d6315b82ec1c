/*
 * Gives each view model a single command provider, created lazily and tied to the view model's
 * lifetime. CommandProvider looks up the view model's extension, and the factory builds a
 * CommandProvider2 from the view model's ISchedulers service. That factory checks whether creation
 * is happening on the dispatcher thread, publishes the new provider with its owner on a shared
 * subject, and registers the wrapper in the view model's Subscriptions so the provider is disposed
 * along with them. The dispatcher checks depend on CommandProvider2.AllowUIThreadCreation and on
 * DesignTimeHelper.HasDispatcherAccess.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using velneNex.Umbrella.Client.Commands;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Client;
using System.Reactive.Concurrency;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensibility;
using velneNex.Umbrella.Threading;
using System.Diagnostics;

namespace velneNex.Umbrella.Presentation.Light
{
    public static class CommandProvider2Extension
    {
        /// <summary>
        /// Plain Rx subject with no replay, so subscribers only see providers created after they
        /// subscribe. It is shared by every view model in the process.
        /// </summary>
        private static readonly Subject<Tuple<ViewModelBase, CommandProvider2>> _createdProviders =
            new Subject<Tuple<ViewModelBase, CommandProvider2>>();

        public static IObservable<CommandProvider2> CreatedProviders
        {
            get { return _createdProviders.Select(t => t.Item2); }
        }

        public static IObservable<Tuple<ViewModelBase, CommandProvider2>> CreatedProvidersWithOwner
        {
            get { return _createdProviders; }
        }

        /// <summary>
        /// The provider returned is always the one held by the extension found or created for this
        /// view model, so callers on one view model share the same instance.
        /// </summary>
        public static CommandProvider2 CommandProvider(this ViewModelBase viewModel)
        {

            return ((IViewModelExtensionProvider)viewModel)
                .FindOrCreateExtension(() =>
                {
                    ValidateDispatcherCreation(viewModel);

                    // The lambda passes the view model into CanCreateProperty together with the
                    // command name the provider supplies, so the dispatcher check can be applied
                    // per command.
                    var provider = new CommandProvider2(viewModel.ServiceLocator.GetInstance<ISchedulers>(), prop => CanCreateProperty(viewModel, prop));

                    var wrapper = new CommandProvider2ExtensionWrapper(provider);
                    // The provider is published before it is returned, so subscribers may see it
                    // before the caller does.
                    _createdProviders.OnNext(Tuple.Create(viewModel, provider));
                    // Ties disposal to the view model's Subscriptions: disposing them disposes the
                    // wrapper, which disposes the provider.
                    wrapper.DisposeWith(viewModel.Subscriptions);
                    return wrapper;
                })
                .Provider;
        }

        /// <summary>
        /// Throws only when UI-thread creation is disallowed and the current thread has dispatcher
        /// access; otherwise does nothing.
        /// </summary>
        private static void CanCreateProperty(ViewModelBase viewModel, string commandName)
        {
            if (!CommandProvider2.AllowUIThreadCreation && DesignTimeHelper.HasDispatcherAccess)
            {
                throw new UnauthorizedAccessException(
                    "The Command {0} should not be called on the Dispatcher for {1}.".InvariantCultureFormat(commandName, viewModel.GetType().FullName) +
                    "Use dynamic properties declared in the builder of the view model.".InvariantCultureFormat());
            }
        }
        /// <summary>
        /// With AllowUIThreadCreation true, creating on the dispatcher only logs a warning, and
        /// only when a debugger is attached. With it false, creating on the dispatcher throws.
        /// </summary>
        private static void ValidateDispatcherCreation(ViewModelBase viewModel)
        {
            if (CommandProvider2.AllowUIThreadCreation && Debugger.IsAttached && DesignTimeHelper.HasDispatcherAccess)
            {
                viewModel.Log().WarnFormat("The command provider is created on the Dispatcher for the {0} ViewModel. Use dynamic properties declared in the builder of the view model.", viewModel.GetType().FullName);
            }
            if (!CommandProvider2.AllowUIThreadCreation && DesignTimeHelper.HasDispatcherAccess)
            {
                throw new UnauthorizedAccessException(
                    "The CommandProvider extension should not be called on the Dispatcher for {0}.".InvariantCultureFormat(viewModel.GetType().FullName) +
                    "Use dynamic properties declared in the builder of the view model.".InvariantCultureFormat());
            }
        }

        /// <summary>
        /// Adapts the provider to the view model extension contract and makes it disposable through
        /// the view model's subscriptions.
        /// </summary>
        private class CommandProvider2ExtensionWrapper : IViewModelExtension, IDisposable
        {
            public CommandProvider2ExtensionWrapper(CommandProvider2 provider)
            {
                Provider = provider;
            }
            public CommandProvider2 Provider { get; set; }

            public void Dispose()
            {
                Provider.Dispose();
            }
        }
    }
}
