/*
 * Extension methods that let a dynamic-properties view model builder declare named properties
 * whose values come from plain factories, observables, tasks, async value view models, paged
 * sources, commands, pickers or calculations over other properties. Most overloads funnel into a
 * few Attach overloads that call AddProperty with a name, a value source and the caller's optional
 * inner builder. The factories are handed over as delegates rather than invoked during the Attach
 * call. Command overloads go through the owner's command provider, and the user-command family
 * first passes every new command builder through the shared UserCommandDefaultBehavior
 * configurator. Two-way overloads wrap a subject that publishes source values tagged with this
 * builder, and they forward only values from other sources to a writer. Overloads that take a
 * property object use only its Name and forward to the name-based form.
 */
namespace velneNex.Umbrella.Presentation.Light

{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using velneNex.Umbrella.Client.Commands;
    using System.Reactive;
    using CommonServiceLocator;
    using velneNex.Umbrella.Extensions;
    using velneNex.Umbrella.Presentation.Light.Extensions;
    using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
    using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging;
    using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging.BasicSource;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;
    using System.Reactive.Disposables;
    using System.Threading.Tasks;
    using System.Threading;
    using velneNex.Umbrella.Web.Query.Cache;
    using System.Windows.Input;
    using velneNex.Umbrella.Client;
    using System.Reactive.Concurrency;
    using velneNex.Umbrella.Presentation.Navigation.Pickers;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// The SuppressMessage only silences the class-coupling analysis rule. The only mutable static
    /// state is UserCommandDefaultBehavior, which every caller of the user-command overloads
    /// shares.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Normal for a builder")]
    public static class DynamicPropertiesBuilderExtensions
    {
        /// <summary>
        /// Each overload in this group attaches a property whose value is an async value view
        /// model.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachAvvm<T>(this IDynamicPropertiesViewModelBuilder builder, string propertyName, Func<IAsyncValueViewModelBuilder<T, T>, IAsyncValueViewModelBuilder<T, T>> avvmBuilder, Action<IDynamicPropertyBuilder> innerBuilder = null) where T : class
        {
            // The view model is created lazily by the Attach factory, through the owner's provider
            // and under the property's name.
            return builder.Attach(propertyName, ()=>builder.ParentBuilder.Owner.AsyncValueViewModelProvider().Create(propertyName,avvmBuilder), innerBuilder);
        }
        /// <summary>
        /// This overload configures the view model only with Execute on the given async value
        /// factory. innerBuilder still applies to the dynamic property, not to the view model
        /// builder.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachAvvm<T>(this IDynamicPropertiesViewModelBuilder builder, string propertyName, Func<IAsyncValue<T>> value, Action<IDynamicPropertyBuilder> innerBuilder = null) where T : class
        {
            // Execute receives the factory itself, so the caller's value function is not invoked
            // during attach.
            return builder.Attach(propertyName, () => builder.ParentBuilder.Owner.AsyncValueViewModelProvider().Create<T>(propertyName, b => b.Execute(value)), innerBuilder);
        }

        /// <summary>
        /// This is the token-aware task form. Execute is handed the token-taking delegate, so a
        /// token is supplied whenever the view model runs the task.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachAvvm<T>(this IDynamicPropertiesViewModelBuilder builder, string propertyName, Func<CancellationToken, Task<T>> value, Action<IDynamicPropertyBuilder> innerBuilder = null) where T : class
        {
            return builder.Attach(propertyName, () => builder.ParentBuilder.Owner.AsyncValueViewModelProvider().Create<T>(propertyName, b => b.Execute(value)), innerBuilder);
        }

        /// <summary>
        /// This legacy overload is hidden from IntelliSense and forwards to the token-aware
        /// overload above.
        /// </summary>
        [LegacyAttribute("NV0047")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static IDynamicPropertiesViewModelBuilder AttachAvvm<T>(this IDynamicPropertiesViewModelBuilder builder, string propertyName, Func<Task<T>> value, Action<IDynamicPropertyBuilder> innerBuilder = null) where T : class
        {
            // The cancellation token is ignored, so the task cannot be cancelled.
            return builder.AttachAvvm(propertyName, ct => value(), innerBuilder);
        }
        /// <summary>
        /// The refresh-trigger factory is passed to RefreshTrigger unevaluated, so the trigger
        /// observable is produced by the view model and not at attach time. This overload takes no
        /// innerBuilder and passes none to Attach, so the dynamic property gets only the defaults
        /// of Attach.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachAvvm<T>(this IDynamicPropertiesViewModelBuilder builder, string propertyName, Func<IAsyncValue<T>> value, Func<IObservable<Unit>> refreshTrigger) where T : class
        {
            return builder.Attach(
                propertyName,
                () =>
                    builder.ParentBuilder.Owner
                        .AsyncValueViewModelProvider()
                        .Create<T>(
                            propertyName,
                            cb => cb.Execute(value).RefreshTrigger(refreshTrigger)));
        }
        /// <summary>
        /// This is the token-aware form with a refresh trigger. Execute is configured first and
        /// RefreshTrigger is chained onto its result. innerBuilder goes to the dynamic property,
        /// not to the view model builder.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachAvvm<T>(this IDynamicPropertiesViewModelBuilder builder, string propertyName, Func<CancellationToken, Task<T>> value, Func<IObservable<Unit>> refreshTrigger, Action<IDynamicPropertyBuilder> innerBuilder = null) where T : class
        {
            return builder.Attach(
                propertyName,
                () =>
                    builder.ParentBuilder.Owner
                        .AsyncValueViewModelProvider()
                        .Create<T>(
                            propertyName,
                            cb => cb.Execute(value).RefreshTrigger(refreshTrigger)),
                innerBuilder);
        }
        /// <summary>
        /// This legacy refresh-trigger form is hidden from IntelliSense and forwards to the
        /// token-aware overload.
        /// </summary>
        [LegacyAttribute("NV0047")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static IDynamicPropertiesViewModelBuilder AttachAvvm<T>(this IDynamicPropertiesViewModelBuilder builder, string propertyName, Func<Task<T>> value, Func<IObservable<Unit>> refreshTrigger, Action<IDynamicPropertyBuilder> innerBuilder = null) where T : class
        {
            // The token is dropped here as well.
            return builder.AttachAvvm(propertyName, ct => value(), refreshTrigger, innerBuilder);
        }

        /// <summary>
        /// Each page, here of 25 items by default, is widened from an array to IEnumerable for the
        /// paged collection builder.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachAvvmWithPaging<T>(this IDynamicPropertiesViewModelBuilder builder, string propertyName, PageFetch<T> items, int perPage = 25) where T : class
        {
            // The paged builder works with pages of IEnumerable<T>, so each fetched T[] is mapped
            // through Select to IEnumerable<T> and wrapped with AsAsyncValue. The identity
            // function b => b leaves the view model builder as it is. For example, with the
            // default perPage, PageSize(25) is applied, and items is called with whatever page
            // number and size the paging builder requests.
            return builder.AttachAvvmWithPaging<T>(propertyName,
                   b => b,
                   pagination => pagination.Execute((pageNumber, pageSize) => items(pageNumber, pageSize).Select(i => (IEnumerable<T>)i).AsAsyncValue())
                    .PageSize(perPage)
            );
        }

        /// <summary>
        /// This adapts the token-taking fetch to the PageFetch shape by wrapping each call in
        /// AsyncValue.FromTask, which supplies the token. Each page then goes through the
        /// array-to-enumerable mapping of the overload above, with the same perPage.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachAvvmWithPaging<T>(this IDynamicPropertiesViewModelBuilder builder, string propertyName, PageFetchAsync<T> items, int perPage = 25) where T : class
        {
            return builder.AttachAvvmWithPaging<T>(propertyName,
                (pageNumber, pageSize) => AsyncValue.FromTask(async ct => await items(ct, pageNumber, pageSize)),
                perPage
                );
        }

        /// <summary>
        /// The caller configures paging fully, and the view model builder is passed through
        /// unchanged by the identity function.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachAvvmWithPaging<T>(this IDynamicPropertiesViewModelBuilder builder, string propertyName, Action<IAsyncPagedCollectionBuilder<IEnumerable<T>, T, IEnumerable<T>>> paginationAvvmBuilder) where T : class
        {
            return builder.AttachAvvmWithPaging(propertyName, b => b, paginationAvvmBuilder);
        }

        public static IDynamicPropertiesViewModelBuilder AttachAvvmWithPaging<T>(this IDynamicPropertiesViewModelBuilder builder, string propertyName, Func<IAsyncValueViewModelBuilder<IEnumerable<T>, IEnumerable<T>>, IAsyncValueViewModelBuilder<IEnumerable<T>, IEnumerable<T>>> avvmBuilder, Action<IAsyncPagedCollectionBuilder<IEnumerable<T>, T, IEnumerable<T>>> paginationBuilder) where T : class
        {
            // avvmBuilder runs first on the view model builder, and ExecuteWithPaging is applied
            // to what it returns, so paging is set up after the caller's own view model settings.
            // No inner builder is given to Attach, so the dynamic property keeps the defaults of
            // Attach.
            return builder.Attach(
                propertyName,
                () =>
                    builder.ParentBuilder.Owner
                        .AsyncValueViewModelProvider()
                        .Create<IEnumerable<T>>(
                            propertyName,
                            b => avvmBuilder(b).ExecuteWithPaging<T, IEnumerable<T>>(paginationBuilder)));
        }

        /// <summary>
        /// The page selector receives a token and a page number. perPage sets the page size, and
        /// prefetchLimit is passed to the source as given.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachAvvmWithLinearPaging<T>(
            this IDynamicPropertiesViewModelBuilder builder,
            string propertyName,
            Func<CancellationToken, int, Task<T[]>> selector,
            int perPage = 25,
            int prefetchLimit = 10,
            Action<IAsyncValueViewModelBuilder<IEnumerable<T>, IEnumerable<T>>> innerBuilder = null,
            Action<IAsyncPagedSourceBuilder<T>> paginationBuilder = null
            )
            where T : class
        {
            // The linear source is built from a basic source. Selector supplies the fetch delegate
            // and PageSize(perPage) its size, and PrefetchLimit(prefetchLimit) is set on the outer
            // source builder. With the defaults, for example, pages of 25 and a prefetch limit of
            // 10 are configured before paginationBuilder runs. Here innerBuilder targets the view
            // model builder, unlike in the other overloads, and no property-level builder is
            // passed to Attach.
            return builder.Attach(
                propertyName,
                () =>
                    builder.ParentBuilder.Owner
                        .AsyncValueViewModelProvider()
                        .Create<IEnumerable<T>>(
                            propertyName,
                            b =>
                                b.ExecutePagedLinear(
                                    sb =>
                                        sb.BasicSource(
                                            bsb =>
                                                bsb
                                                    .Selector(selector)
                                                    .PageSize(perPage))
                                        .PrefetchLimit(prefetchLimit)
                                        .Apply(sourceBuilder =>
                                        {
                                            // Optional hooks run last, after the defaults, so they
                                            // can override the page size or the prefetch limit.
                                            paginationBuilder?.Invoke(sourceBuilder);
                                        }))
                                .Apply(sb =>
                                {
                                    // The view model hook runs after ExecutePagedLinear has been
                                    // applied, so it can see and adjust the paged configuration. A
                                    // null hook leaves the builder untouched.
                                    innerBuilder?.Invoke(sb);
                                })
                            )
                    );
        }
        /// <summary>
        /// This legacy alias resolves the property to its Name and calls the typed AttachCommand,
        /// so it behaves the same as that method.
        /// </summary>
        [LegacyAttribute("NV0040")]
        public static IDynamicPropertiesViewModelBuilder Command<TParam, TResult>(
                        this IDynamicPropertiesViewModelBuilder builder,
                        IDynamicProperty property,
                        Func<IAsyncCommandBuilder2<TParam, TResult>, IAsyncCommandBuilder2<TParam, TResult>> commandBuilder)
        {
            return builder.AttachCommand(property.Name, commandBuilder);
        }

        /// <summary>
        /// This legacy alias calls AttachCommand with the name unchanged.
        /// </summary>
        [LegacyAttribute("NV0040")]
        public static IDynamicPropertiesViewModelBuilder Command<TParam, TResult>(
                        this IDynamicPropertiesViewModelBuilder builder,
                        string name,
                        Func<IAsyncCommandBuilder2<TParam, TResult>, IAsyncCommandBuilder2<TParam, TResult>> commandBuilder)
        {
            return builder.AttachCommand(name, commandBuilder);
        }
        /// <summary>
        /// This legacy alias is for commands with an untyped parameter and no result. It forwards
        /// by property name.
        /// </summary>
        [LegacyAttribute("NV0040")]
        public static IDynamicPropertiesViewModelBuilder Command(
            this IDynamicPropertiesViewModelBuilder builder,
            IDynamicProperty property,
            Func<IAsyncCommandBuilder2<object, Unit>, IAsyncCommandBuilder2<object, Unit>> commandBuilder)
        {
            return builder.AttachCommand(property.Name, commandBuilder);
        }
        /// <summary>
        /// This legacy alias is for untyped commands and forwards by name to the object/Unit
        /// AttachCommand.
        /// </summary>
        [LegacyAttribute("NV0040")]
        public static IDynamicPropertiesViewModelBuilder Command(
            this IDynamicPropertiesViewModelBuilder builder,
            string name,
            Func<IAsyncCommandBuilder2<object, Unit>, IAsyncCommandBuilder2<object, Unit>> commandBuilder)
        {
            return builder.AttachCommand(name, commandBuilder);
        }
        /// <summary>
        /// Base command attach: the command is created through the owner's command provider under
        /// the given name.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachCommand<TParam, TResult>(
            this IDynamicPropertiesViewModelBuilder builder,
            string name,
            Func<IAsyncCommandBuilder2<TParam, TResult>, IAsyncCommandBuilder2<TParam, TResult>> commandBuilder)
        {
            // The command is produced by a factory handed to Attach, so CreateAsync, the caller's
            // commandBuilder and the read of the owner all happen when the property value is
            // built. No inner builder is passed, and no shared default behavior is applied, unlike
            // in AttachUserCommand.
            return builder.Attach(
                name,
                () => builder.ParentBuilder.Owner
                    .CommandProvider()
                    .CreateAsync(name, commandBuilder));
        }
        /// <summary>
        /// Only property.Name is used, and the result matches the name-based overload.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachCommand<TParam, TResult>(
            this IDynamicPropertiesViewModelBuilder builder,
            IDynamicProperty property,
            Func<IAsyncCommandBuilder2<TParam, TResult>, IAsyncCommandBuilder2<TParam, TResult>> commandBuilder)
        {
            return builder.AttachCommand(property.Name, commandBuilder);
        }

        /// <summary>
        /// The result type is fixed to Unit for commands that return nothing, and the call forwards
        /// by property name.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachCommand<TParam>(
                        this IDynamicPropertiesViewModelBuilder builder,
                        IDynamicProperty property,
                        Func<IAsyncCommandBuilder2<TParam, Unit>, IAsyncCommandBuilder2<TParam, Unit>> commandBuilder)
        {
            return builder.AttachCommand<TParam, Unit>(property.Name, commandBuilder);
        }

        /// <summary>
        /// The explicit &lt;TParam, Unit&gt; type arguments send the call to the two-type base
        /// overload.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachCommand<TParam>(
                        this IDynamicPropertiesViewModelBuilder builder,
                        string name,
                        Func<IAsyncCommandBuilder2<TParam, Unit>, IAsyncCommandBuilder2<TParam, Unit>> commandBuilder)
        {
            return builder.AttachCommand<TParam, Unit>(name, commandBuilder);
        }
        /// <summary>
        /// This is the untyped property form. It resolves the name and relies on the name-based
        /// object/Unit overload below.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachCommand(
            this IDynamicPropertiesViewModelBuilder builder,
            IDynamicProperty property,
            Func<IAsyncCommandBuilder2<object, Unit>, IAsyncCommandBuilder2<object, Unit>> commandBuilder)
        {
            return builder.AttachCommand(property.Name, commandBuilder);
        }
        /// <summary>
        /// This form uses an object parameter and a Unit result.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachCommand(
            this IDynamicPropertiesViewModelBuilder builder,
            string name,
            Func<IAsyncCommandBuilder2<object, Unit>, IAsyncCommandBuilder2<object, Unit>> commandBuilder)
        {
            // The explicit type arguments select the generic base overload. Without them, the call
            // would bind back to this same non-generic overload.
            return builder.AttachCommand<object, Unit>(name, commandBuilder);
        }

        /// <summary>
        /// This holds the shared behavior that every AttachUserCommand overload applies before the
        /// caller's builder.
        /// </summary>
        public static ICommandConfigurator UserCommandDefaultBehavior { get; set; }

        /// <summary>
        /// The fallback configurator is installed by the static constructor. As a nested class with
        /// no modifier it is private, so outside code can replace it through the property but
        /// cannot create it.
        /// </summary>
        class NotConfiguredCommandConfigurator : ICommandConfigurator
        {
            /// <summary>
            /// It logs the missing-configuration message with the view model's logger and then
            /// returns the builder with an Error handler that logs command failures under a generic
            /// message.
            /// </summary>
            public IAsyncCommandBuilder2<TParam, TResult> Configure<TParam, TResult>(ViewModelBase vm, IAsyncCommandBuilder2<TParam, TResult> builder)
            {
                // This logs every time a user command is created while the default is unset, not
                // just once.
                vm.Log().Error("Default behavior for UserCommand was not configured ! You have to set DynamicPropertiesBuilderExtensions.UserCommandDefaultBehavior prior use AttachUserCommand extensions method");
                // Error is the only configuration added. The caller's own commandBuilder runs on
                // the returned builder afterwards and can add to it.
                return builder.Error(e => vm.Log().Error("Generic command error", e));
            }
        }

        /// <summary>
        /// This runs once, before any member of the class is first used, so the property holds the
        /// fallback until something assigns a different configurator.
        /// </summary>
        static DynamicPropertiesBuilderExtensions()
        {
            // The fallback only logs that configuration is missing and adds an error logger.
            // Replace it before the first user command is built, because the current value is read
            // each time a command is created.
            UserCommandDefaultBehavior = new NotConfiguredCommandConfigurator();
        }
        /// <summary>
        /// This private core serves every public AttachUserCommand overload. The fresh builder from
        /// the command provider goes first through UserCommandDefaultBehavior.Configure, and the
        /// caller's commandBuilder receives the builder that Configure returns. Caller settings are
        /// therefore applied on top of the shared defaults and can override them. innerBuilder
        /// configures the dynamic property, not the command.
        /// </summary>
        private static IDynamicPropertiesViewModelBuilder AttachUserCommand<TParam, TResult>(
            this IDynamicPropertiesViewModelBuilder builder,
            string name,
            Func<IAsyncCommandBuilder2<TParam, TResult>, IAsyncCommandBuilder2<TParam, TResult>> commandBuilder, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.Attach(
                name,
                () =>
                {

                    // The owner is captured inside the factory, so it is read when the property
                    // value is created, not when the property is attached.
                    var vm = builder.ParentBuilder.Owner;
                    // Configure receives the owner view model, so a configurator can use that
                    // model, for example for its logger as the fallback does.
                    return vm
                    .CommandProvider()
                    .CreateAsync<TParam, TResult>(name, cb =>
                        commandBuilder(UserCommandDefaultBehavior.Configure(vm, cb)));
                }
                ,
                innerBuilder
                );
        }

        /// <summary>
        /// This is the private property form of the core, and only property.Name is used.
        /// </summary>
        private static IDynamicPropertiesViewModelBuilder AttachUserCommand<TParam, TResult>(
            this IDynamicPropertiesViewModelBuilder builder,
            IDynamicProperty property,
            Func<IAsyncCommandBuilder2<TParam, TResult>, IAsyncCommandBuilder2<TParam, TResult>> commandBuilder, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.AttachUserCommand(property.Name, commandBuilder, innerBuilder);
        }

        /// <summary>
        /// The parameter keeps its type while the result is fixed to Unit. The explicit type
        /// arguments route the call to the private core.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachUserCommand<TParam>(
                        this IDynamicPropertiesViewModelBuilder builder,
                        string name,
                        Func<IAsyncCommandBuilder2<TParam, Unit>, IAsyncCommandBuilder2<TParam, Unit>> commandBuilder, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.AttachUserCommand<TParam, Unit>(name, commandBuilder, innerBuilder);
        }

        /// <summary>
        /// This is the property form of the typed Unit overload, and it calls the core with
        /// property.Name.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachUserCommand<TParam>(
                        this IDynamicPropertiesViewModelBuilder builder,
                        IDynamicProperty property,
                        Func<IAsyncCommandBuilder2<TParam, Unit>, IAsyncCommandBuilder2<TParam, Unit>> commandBuilder, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.AttachUserCommand<TParam, Unit>(property.Name, commandBuilder, innerBuilder);
        }
        /// <summary>
        /// This is the untyped form with an object parameter and a Unit result. The explicit type
        /// arguments keep overload resolution on the core.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachUserCommand(
            this IDynamicPropertiesViewModelBuilder builder,
            string name,
            Func<IAsyncCommandBuilder2<object, Unit>, IAsyncCommandBuilder2<object, Unit>> commandBuilder, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.AttachUserCommand<object, Unit>(name, commandBuilder, innerBuilder);
        }
        /// <summary>
        /// This untyped property form calls the core directly with property.Name.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachUserCommand(
            this IDynamicPropertiesViewModelBuilder builder,
            IDynamicProperty property,
            Func<IAsyncCommandBuilder2<object, Unit>, IAsyncCommandBuilder2<object, Unit>> commandBuilder, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.AttachUserCommand<object, Unit>(property.Name, commandBuilder, innerBuilder);
        }

        public static IDynamicPropertiesViewModelBuilder AttachUserCommand(
            this IDynamicPropertiesViewModelBuilder builder,
            string name,
            Func<IAsyncValue<Unit>> execute, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            // The parameter is ignored. Unit.Default is given to Execute together with the async
            // value.
            return builder.AttachUserCommand<object, Unit>(name, b => b.Execute(_ => execute(), Unit.Default), innerBuilder);
        }

        /// <summary>
        /// The command parameter is discarded, and only the command's cancellation token reaches
        /// execute.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachUserCommand(
            this IDynamicPropertiesViewModelBuilder builder,
            string name,
            Func<CancellationToken, Task> execute, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.AttachUserCommand<object, Unit>(name, b => b.Execute((_, ct) => execute(ct)), innerBuilder);
        }
        /// <summary>
        /// In this legacy form the task receives no token, so the command cannot cancel it.
        /// </summary>
        [LegacyAttribute("NV0047")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static IDynamicPropertiesViewModelBuilder AttachUserCommand(
            this IDynamicPropertiesViewModelBuilder builder,
            string name,
            Func<Task> execute, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.AttachUserCommand<object, Unit>(name, b => b.Execute(() => execute()), innerBuilder);
        }
        public static IDynamicPropertiesViewModelBuilder AttachUserCommand(
            this IDynamicPropertiesViewModelBuilder builder,
            string name,
            Func<IObservable<bool>> canExecute,
            Func<IAsyncValue<Unit>> execute, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            // canExecute() is called once, when the command is created, not on each check.
            return builder.AttachUserCommand<object, Unit>(name, b => b.CanExecute(canExecute()).Execute(_ => execute(), Unit.Default), innerBuilder);
        }
        /// <summary>
        /// This matches the previous overload with a token-taking task in place of an async value.
        /// canExecute() is likewise evaluated when the command is built, and the parameter is
        /// discarded.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachUserCommand(
            this IDynamicPropertiesViewModelBuilder builder,
            string name,
            Func<IObservable<bool>> canExecute,
            Func<CancellationToken, Task> execute, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.AttachUserCommand<object, Unit>(name, b => b.CanExecute(canExecute()).Execute((_, ct) => execute(ct)), innerBuilder);

        }
        /// <summary>
        /// This legacy form combines a can-execute stream with a task that receives no token.
        /// </summary>
        [LegacyAttribute("NV0047")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static IDynamicPropertiesViewModelBuilder AttachUserCommand(
            this IDynamicPropertiesViewModelBuilder builder,
            string name,
            Func<IObservable<bool>> canExecute,
            Func<Task> execute, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.AttachUserCommand<object, Unit>(name, b => b.CanExecute(canExecute()).Execute(() => execute()), innerBuilder);
        }
        /// <summary>
        /// The property forms from here to the next group resolve property.Name and forward to the
        /// name-based overload with the same argument shapes.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachUserCommand(
            this IDynamicPropertiesViewModelBuilder builder,
            IDynamicProperty property,
            Func<IAsyncValue<Unit>> execute, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.AttachUserCommand(property.Name, execute, innerBuilder);
        }
        public static IDynamicPropertiesViewModelBuilder AttachUserCommand(
            this IDynamicPropertiesViewModelBuilder builder,
            IDynamicProperty property,
            Func<CancellationToken, Task> execute, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.AttachUserCommand(property.Name, execute, innerBuilder);
        }
        /// <summary>
        /// This legacy property form forwards to the name-based Func&lt;Task&gt; overload.
        /// </summary>
        [LegacyAttribute("NV0047")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static IDynamicPropertiesViewModelBuilder AttachUserCommand(
            this IDynamicPropertiesViewModelBuilder builder,
            IDynamicProperty property,
            Func<Task> execute, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.AttachUserCommand(property.Name, execute, innerBuilder);
        }
        public static IDynamicPropertiesViewModelBuilder AttachUserCommand(
            this IDynamicPropertiesViewModelBuilder builder,
            IDynamicProperty property,
            Func<IObservable<bool>> canExecute,
            Func<IAsyncValue<Unit>> execute, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.AttachUserCommand(property.Name, canExecute, execute, innerBuilder);
        }
        public static IDynamicPropertiesViewModelBuilder AttachUserCommand(
            this IDynamicPropertiesViewModelBuilder builder,
            IDynamicProperty property,
            Func<IObservable<bool>> canExecute,
            Func<CancellationToken, Task> execute, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.AttachUserCommand(property.Name, canExecute, execute, innerBuilder);
        }
        /// <summary>
        /// This legacy property form forwards to the name-based canExecute overload that takes a
        /// Func&lt;Task&gt;.
        /// </summary>
        [LegacyAttribute("NV0047")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static IDynamicPropertiesViewModelBuilder AttachUserCommand(
            this IDynamicPropertiesViewModelBuilder builder,
            IDynamicProperty property,
            Func<IObservable<bool>> canExecute,
            Func<Task> execute, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.AttachUserCommand(property.Name, canExecute, execute, innerBuilder);
        }
        /// <summary>
        /// The command's parameter is passed to execute as TParam, and Unit.Default goes to Execute
        /// beside the async value, as in the untyped form.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachUserCommand<TParam>(
            this IDynamicPropertiesViewModelBuilder builder,
            string name,
            Func<TParam, IAsyncValue<Unit>> execute, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.AttachUserCommand<TParam, Unit>(name, b => b.Execute(p => execute(p), Unit.Default), innerBuilder);
        }
        /// <summary>
        /// Both the typed parameter and the command's token flow into execute.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachUserCommand<TParam>(
            this IDynamicPropertiesViewModelBuilder builder,
            string name,
            Func<TParam, CancellationToken, Task> execute, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.AttachUserCommand<TParam, Unit>(name, b => b.Execute((p, ct) => execute(p, ct)), innerBuilder);
        }
        /// <summary>
        /// In this legacy typed form, the task gets the parameter but no token.
        /// </summary>
        [LegacyAttribute("NV0047")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static IDynamicPropertiesViewModelBuilder AttachUserCommand<TParam>(
            this IDynamicPropertiesViewModelBuilder builder,
            string name,
            Func<TParam, Task> execute, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.AttachUserCommand<TParam, Unit>(name, b => b.Execute(p => execute(p)), innerBuilder);
        }
        /// <summary>
        /// execute already has the shape Execute takes, so it is passed directly without a wrapper
        /// lambda. canExecute() is evaluated when the command is built.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachUserCommand<TParam>(
            this IDynamicPropertiesViewModelBuilder builder,
            string name,
            Func<IObservable<bool>> canExecute,
            Func<TParam, CancellationToken, Task> execute, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.AttachUserCommand<TParam, Unit>(name, b => b.CanExecute(canExecute()).Execute(execute), innerBuilder);
        }
        /// <summary>
        /// This legacy typed form passes execute directly as well, with no token available to the
        /// task.
        /// </summary>
        [LegacyAttribute("NV0047")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static IDynamicPropertiesViewModelBuilder AttachUserCommand<TParam>(
           this IDynamicPropertiesViewModelBuilder builder,
           string name,
           Func<IObservable<bool>> canExecute,
           Func<TParam, Task> execute, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.AttachUserCommand<TParam, Unit>(name, b => b.CanExecute(canExecute()).Execute(execute), innerBuilder);
        }
        /// <summary>
        /// This typed async-value form pairs the can-execute stream with Execute(execute,
        /// Unit.Default).
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachUserCommand<TParam>(
            this IDynamicPropertiesViewModelBuilder builder,
            string name,
            Func<IObservable<bool>> canExecute,
            Func<TParam, IAsyncValue<Unit>> execute, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.AttachUserCommand<TParam, Unit>(name, b => b.CanExecute(canExecute()).Execute(execute, Unit.Default), innerBuilder);
        }
        /// <summary>
        /// This calls the core directly with property.Name and does not forward to the name-based
        /// public overload. The resulting configuration is the same as that path.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachUserCommand<TParam>(
            this IDynamicPropertiesViewModelBuilder builder,
            IDynamicProperty property,
            Func<TParam, IAsyncValue<Unit>> execute, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.AttachUserCommand<TParam, Unit>(property.Name, b => b.Execute(execute, Unit.Default), innerBuilder);
        }
        /// <summary>
        /// This property form with canExecute also goes straight to the core.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachUserCommand<TParam>(
            this IDynamicPropertiesViewModelBuilder builder,
            IDynamicProperty property,
            Func<IObservable<bool>> canExecute,
            Func<TParam, IAsyncValue<Unit>> execute, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.AttachUserCommand<TParam, Unit>(property.Name, b => b.CanExecute(canExecute()).Execute(execute, Unit.Default), innerBuilder);
        }

        /// <summary>
        /// This is the property form of the plain value attach, so the KeepSubscriptionAlive
        /// behaviour of the name overload applies here too.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder Attach<T>(this IDynamicPropertiesViewModelBuilder builder, IDynamicProperty property, Func<T> propertyBuilder, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.Attach(property.Name, propertyBuilder, innerBuilder);
        }
        public static IDynamicPropertiesViewModelBuilder Attach<T>(this IDynamicPropertiesViewModelBuilder builder, Action<IDynamicPropertyBuilder> propertyBuilder)
        {
            // The caller configures the whole property, including its name.
            builder.AddProperty(propertyBuilder);
            // The same builder instance is returned so that attach calls can be chained.
            return builder;
        }
        public static IDynamicPropertiesViewModelBuilder Attach<T>(this IDynamicPropertiesViewModelBuilder builder, string name, Func<T> propertyBuilder, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            // KeepSubscriptionAlive is set only on this value overload. The observable and task
            // overloads below leave it unset.
            builder.AddProperty(
                b => b
                    .Name(name)
                    .KeepSubscriptionAlive()
                    .Value(propertyBuilder).AppendBuilder(innerBuilder));

            return builder;
        }

        /// <summary>
        /// This property form of the observable attach forwards by name.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder Attach<T>(this IDynamicPropertiesViewModelBuilder builder, IDynamicProperty property, Func<IObservable<T>> propertyBuilder, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.Attach(property.Name, propertyBuilder, innerBuilder);
        }
        /// <summary>
        /// The factory is given to Observe unevaluated, so the observable is created by the
        /// property builder and not during this call.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder Attach<T>(this IDynamicPropertiesViewModelBuilder builder, string name, Func<IObservable<T>> propertyBuilder, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            builder.AddProperty(
                b => b
                    .Name(name)
                    .Observe(propertyBuilder).AppendBuilder(innerBuilder));

            return builder;
        }
        /// <summary>
        /// This hidden property form forwards by name to the async-value overload, which keeps the
        /// stream open.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static IDynamicPropertiesViewModelBuilder Attach<T>(this IDynamicPropertiesViewModelBuilder builder, IDynamicProperty property, Func<IAsyncValue<T>> propertyBuilder, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.Attach(property.Name, propertyBuilder, innerBuilder);
        }
        /// <summary>
        /// This property form of the token-taking task attach forwards by name.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder Attach<T>(this IDynamicPropertiesViewModelBuilder builder, IDynamicProperty property, Func<CancellationToken, Task<T>> propertyBuilder, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.Attach(property.Name, propertyBuilder, innerBuilder);
        }

        /// <summary>
        /// This legacy property form forwards by name to the token-less task overload.
        /// </summary>
        [LegacyAttribute("NV0047")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static IDynamicPropertiesViewModelBuilder Attach<T>(this IDynamicPropertiesViewModelBuilder builder, IDynamicProperty property, Func<Task<T>> propertyBuilder, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.Attach(property.Name, propertyBuilder, innerBuilder);
        }
        public static IDynamicPropertiesViewModelBuilder Attach<T>(this IDynamicPropertiesViewModelBuilder builder, string name, Func<IAsyncValue<T>> propertyBuilder, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            // Concat with Never keeps the sequence from completing after the async value delivers
            // its result. The property therefore stays subscribed and keeps the last value.
            // Without it, completion would reach the property.
            return builder.Attach(name, () => propertyBuilder().Concat(Observable.Never<T>()), innerBuilder);
        }

        /// <summary>
        /// Value receives the token-taking delegate itself, so the property builder supplies the
        /// token when it runs it.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder Attach<T>(this IDynamicPropertiesViewModelBuilder builder, string name, Func<CancellationToken, Task<T>> propertyBuilder, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            builder.AddProperty(
            b => b
                .Name(name)
                .Value(propertyBuilder).AppendBuilder(innerBuilder));
            return builder;
        }

        /// <summary>
        /// This legacy form drops the token and adapts the call to the token-taking overload.
        /// </summary>
        [LegacyAttribute("NV0047")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static IDynamicPropertiesViewModelBuilder Attach<T>(this IDynamicPropertiesViewModelBuilder builder, string name, Func<Task<T>> propertyBuilder, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.Attach(name, ct => propertyBuilder(), innerBuilder);
        }

        /// <summary>
        /// This property form of the two-way observable/observer attach forwards by name.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder Attach<T>(this IDynamicPropertiesViewModelBuilder builder, IDynamicProperty property, Func<IObservable<T>> observableBuilder, Func<IObserver<T>> observerBuilder, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.Attach(property.Name, observableBuilder, observerBuilder, innerBuilder);
        }
        /// <summary>
        /// A two-way property is built from a subject of PropertyChangedMessage. The Subject
        /// callback receives the property's subject and returns a disposable that ends both
        /// directions. Both factories are invoked inside the callback, so the source and the
        /// observer are created only when the subject is set up.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder Attach<T>(this IDynamicPropertiesViewModelBuilder builder, string name, Func<IObservable<T>> observableBuilder, Func<IObserver<T>> observerBuilder, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            builder.AddProperty(
                b => b
                    .Name(name)
                    .Subject(s =>
                        {
                            // The capacity of 2 matches the two subscriptions below. Disposing the
                            // composite ends both the publishing side and the writing side
                            // together.
                            var subscription = new CompositeDisposable(2);
                            // Each source value is wrapped in a message whose Source is this
                            // builder, and that tag lets the filter below recognise echoes of the
                            // source.
                            observableBuilder().Select(v => new PropertyChangedMessage(builder, v)).Subscribe(s).DisposeWith(subscription);
                            // Messages whose source is this builder are dropped here, so values
                            // published by the source observable are never written back to the
                            // observer. Only values pushed into the subject from elsewhere, such
                            // as from a binding, reach the observer. A null value is turned into
                            // default(T) before the cast.
                            s.Where(m => !ReferenceEquals(m.Source, builder)).Select(m => (T)(m.Value ?? default(T))).Subscribe(observerBuilder()).DisposeWith(subscription);


                            return subscription;
                        }
                    ).AppendBuilder(innerBuilder));
            return builder;
        }
        /// <summary>
        /// This hidden property form forwards to the name-based asynchronous setter core.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static IDynamicPropertiesViewModelBuilder Attach<T>(this IDynamicPropertiesViewModelBuilder builder, IDynamicProperty property, Func<IObservable<T>> observableBuilder, Func<T, IAsyncValue<Unit>> observerBuilder, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.Attach(property.Name, observableBuilder, observerBuilder, innerBuilder);
        }

        public static IDynamicPropertiesViewModelBuilder Attach<T>(this IDynamicPropertiesViewModelBuilder builder, IDynamicProperty property, Func<CancellationToken, Task<T>> propertyGetter, Func<T, CancellationToken, Task> propertySetter, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            // Merging with Never does the same job: the getter's result is published once, and the
            // stream then stays open so the property subscription stays alive.
            return builder.Attach(property, () => Observable.Merge(AsyncValue.FromTask(async ct => await propertyGetter(ct)), Observable.Never<T>()), value => AsyncValue.FromTask(async ct => await propertySetter(value, ct)), innerBuilder);
        }

        /// <summary>
        /// In this legacy form the getter and setter tasks receive no token. getter() is called
        /// each time the observable factory runs, and AsAsyncValue wraps the task it starts.
        /// </summary>
        [LegacyAttribute("NV0047")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static IDynamicPropertiesViewModelBuilder Attach<T>(this IDynamicPropertiesViewModelBuilder builder, IDynamicProperty property, Func<Task<T>> propertyGetter, Func<T, Task> propertySetter, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.Attach(property, () => Observable.Merge(propertyGetter().AsAsyncValue(), Observable.Never<T>()), a => propertySetter(a).AsAsyncValue(), innerBuilder);
        }

        /// <summary>
        /// The observable is kept as it is, and each write is wrapped in AsyncValue.FromTask, which
        /// supplies a token to the setter.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder Attach<T>(this IDynamicPropertiesViewModelBuilder builder, IDynamicProperty property, Func<IObservable<T>> observableBuilder, Func<T, CancellationToken, Task> propertySetter, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.Attach(property, observableBuilder, value => AsyncValue.FromTask(async ct => await propertySetter(value, ct)), innerBuilder);
        }
        /// <summary>
        /// This legacy setter form takes no token and wraps each write with AsAsyncValue.
        /// </summary>
        [LegacyAttribute("NV0047")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static IDynamicPropertiesViewModelBuilder Attach<T>(this IDynamicPropertiesViewModelBuilder builder, IDynamicProperty property, Func<IObservable<T>> observableBuilder, Func<T, Task> propertySetter, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.Attach(property, observableBuilder, a => propertySetter(a).AsAsyncValue(), innerBuilder);
        }

        /// <summary>
        /// Every asynchronous two-way overload in this class ends here. Observable.Defer delays
        /// calling the setter until Concat subscribes to that write, so writes do not overlap. For
        /// example, if a binding pushes 5 and then 7 while the write of 5 is still running, the
        /// write of 7 starts only after the first one finishes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static IDynamicPropertiesViewModelBuilder Attach<T>(this IDynamicPropertiesViewModelBuilder builder, string name, Func<IObservable<T>> observableBuilder, Func<T, IAsyncValue<Unit>> observerBuilder, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            builder.AddProperty(
                b => b
                    .Name(name)
                    .Subject(s =>
                        {
                            var subscription = new CompositeDisposable(2);
                            // Source values carry this builder as their Source, which lets the
                            // filter on the write path tell them apart from values pushed by a
                            // binding.
                            observableBuilder().Select(v => new PropertyChangedMessage(builder, v)).Subscribe(s).DisposeWith(subscription);
                            // This follows the same echo filter as the plain observer overload.
                            // Concat runs the writes one after another, in the order they arrive.
                            // An error in a write is logged, and later changes are still passed to
                            // the setter.
                            s.Where(m => !ReferenceEquals(m.Source, builder)).Select(m => (T)(m.Value ?? default(T))).Select(value => Observable.Defer<Unit>(() => observerBuilder(value)).Catch<Unit, Exception>(e => { e.Log().Error("An error occured in the dynamic property", e); return Observable.Empty<Unit>(); })).Concat().Subscribe(_ => { }, e => e.Log().Error("An error occured in the dynamic property", e)).DisposeWith(subscription);


                            return subscription;
                        }
                    ).AppendBuilder(innerBuilder));

            return builder;
        }

        /// <summary>
        /// This is the name-based form of the token-taking getter and setter pair, and it calls the
        /// core directly.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder Attach<T>(this IDynamicPropertiesViewModelBuilder builder, string name, Func<CancellationToken, Task<T>> propertyGetter, Func<T, CancellationToken, Task> propertySetter, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.Attach(name, () => Observable.Merge(AsyncValue.FromTask(async ct => await propertyGetter(ct)), Observable.Never<T>()), value => AsyncValue.FromTask(async ct => await propertySetter(value, ct)), innerBuilder);
        }

        /// <summary>
        /// This legacy name-based pair takes no tokens and calls the core directly.
        /// </summary>
        [LegacyAttribute("NV0047")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static IDynamicPropertiesViewModelBuilder Attach<T>(this IDynamicPropertiesViewModelBuilder builder, string name, Func<Task<T>> propertyGetter, Func<T, Task> propertySetter, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.Attach(name, () => Observable.Merge(propertyGetter().AsAsyncValue(), Observable.Never<T>()), a => propertySetter(a).AsAsyncValue(), innerBuilder);
        }
        /// <summary>
        /// Each value of property1 is projected with selector, so the result property emits once
        /// per input value, in order.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachCalculated<TResult, T1>(this IDynamicPropertiesViewModelBuilder builder,
            IDynamicProperty<TResult> resultProperty,
            IDynamicProperty<T1> property1,
            Func<T1, TResult> selector, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.Attach(resultProperty, () => property1.Value.Select(selector), innerBuilder);
        }
        /// <summary>
        /// For example, with defaultValueWhileWaiting set to true and property1 emitting 1 and then
        /// 2 before the first task finishes, the result receives default, then default again, and
        /// then only the result of selector(2).
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachCalculated<TResult, T1>(this IDynamicPropertiesViewModelBuilder builder,
            IDynamicProperty<TResult> resultProperty,
            IDynamicProperty<T1> property1,
            Func<T1, CancellationToken, Task<TResult>> selector,
            bool defaultValueWhileWaiting = false, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            // Observable.Create defers the DoIf hook until subscription, so the default is pushed
            // to that subscriber's own observer. With defaultValueWhileWaiting, default(TResult)
            // is emitted as each input arrives and before its selector task finishes. Switch
            // cancels the earlier task when a new input arrives, so only the latest result is kept.
            return builder.Attach(resultProperty, () => Observable.Create<TResult>(observer => property1.Value.DoIf(defaultValueWhileWaiting, _ => observer.OnNext(default(TResult))).Select(v => Observable.FromAsync(ct => selector(v, ct))).Switch().Subscribe(observer)), innerBuilder);
        }
        public static IDynamicPropertiesViewModelBuilder AttachCalculated<TResult, T1, T2>(this IDynamicPropertiesViewModelBuilder builder,
            IDynamicProperty<TResult> resultProperty,
            IDynamicProperty<T1> property1,
            IDynamicProperty<T2> property2,
            Func<T1, T2, TResult> selector, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            // This emits only after both properties have produced a value. It then recomputes on
            // every change to either property.
            return builder.Attach(resultProperty, () => Observable.CombineLatest(property1.Value, property2.Value, selector), innerBuilder);
        }
        public static IDynamicPropertiesViewModelBuilder AttachCalculated<TResult, T1, T2>(this IDynamicPropertiesViewModelBuilder builder,
            IDynamicProperty<TResult> resultProperty,
            IDynamicProperty<T1> property1,
            IDynamicProperty<T2> property2,
            Func<T1, T2, CancellationToken, Task<TResult>> selector,
            bool defaultValueWhileWaiting = false, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            // CombineLatest emits nothing until both inputs have produced a value. After that,
            // every change on either input starts a new selector task.
            return builder.Attach(resultProperty, () => Observable.Create<TResult>(observer => Observable.CombineLatest(property1.Value, property2.Value, Tuple.Create).DoIf(defaultValueWhileWaiting, _ => observer.OnNext(default(TResult))).Select(x => Observable.FromAsync(ct => selector(x.Item1, x.Item2, ct))).Switch().Subscribe(observer)), innerBuilder);
        }
        /// <summary>
        /// For example, if property1 and property2 have emitted but property3 has not, no result is
        /// produced. Once property3 emits, selector runs with the latest value of each of the
        /// three.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachCalculated<TResult, T1, T2, T3>(this IDynamicPropertiesViewModelBuilder builder,
            IDynamicProperty<TResult> resultProperty,
            IDynamicProperty<T1> property1,
            IDynamicProperty<T2> property2,
            IDynamicProperty<T3> property3,
            Func<T1, T2, T3, TResult> selector, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.Attach(resultProperty, () => Observable.CombineLatest(property1.Value, property2.Value, property3.Value, selector), innerBuilder);
        }
        /// <summary>
        /// This is the three-input asynchronous form. Inputs are paired through Tuple.Create, the
        /// optional default is pushed before each recomputation, and Switch keeps only the latest
        /// task.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachCalculated<TResult, T1, T2, T3>(this IDynamicPropertiesViewModelBuilder builder,
            IDynamicProperty<TResult> resultProperty,
            IDynamicProperty<T1> property1,
            IDynamicProperty<T2> property2,
            IDynamicProperty<T3> property3,
            Func<T1, T2, T3, CancellationToken, Task<TResult>> selector,
            bool defaultValueWhileWaiting = false, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.Attach(resultProperty, () => Observable.Create<TResult>(observer => Observable.CombineLatest(property1.Value, property2.Value, property3.Value, Tuple.Create).DoIf(defaultValueWhileWaiting, _ => observer.OnNext(default(TResult))).Select(x => Observable.FromAsync(ct => selector(x.Item1, x.Item2, x.Item3, ct))).Switch().Subscribe(observer)), innerBuilder);
        }
        /// <summary>
        /// This is the four-input synchronous form, which emits only after all four properties have
        /// produced a value.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachCalculated<TResult, T1, T2, T3, T4>(this IDynamicPropertiesViewModelBuilder builder,
            IDynamicProperty<TResult> resultProperty,
            IDynamicProperty<T1> property1,
            IDynamicProperty<T2> property2,
            IDynamicProperty<T3> property3,
            IDynamicProperty<T4> property4,
            Func<T1, T2, T3, T4, TResult> selector, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.Attach(resultProperty, () => Observable.CombineLatest(property1.Value, property2.Value, property3.Value, property4.Value, selector), innerBuilder);
        }
        /// <summary>
        /// This is the four-input asynchronous form and follows the same tuple, default-value and
        /// Switch rules as the smaller ones.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachCalculated<TResult, T1, T2, T3, T4>(this IDynamicPropertiesViewModelBuilder builder,
            IDynamicProperty<TResult> resultProperty,
            IDynamicProperty<T1> property1,
            IDynamicProperty<T2> property2,
            IDynamicProperty<T3> property3,
            IDynamicProperty<T4> property4,
            Func<T1, T2, T3, T4, CancellationToken, Task<TResult>> selector,
            bool defaultValueWhileWaiting = false, Action<IDynamicPropertyBuilder> innerBuilder = null)
        {
            return builder.Attach(resultProperty, () => Observable.Create<TResult>(observer => Observable.CombineLatest(property1.Value, property2.Value, property3.Value, property4.Value, Tuple.Create).DoIf(defaultValueWhileWaiting, _ => observer.OnNext(default(TResult))).Select(x => Observable.FromAsync(ct => selector(x.Item1, x.Item2, x.Item3, x.Item4, ct))).Switch().Subscribe(observer)), innerBuilder);
        }
        /// <summary>
        /// This is internal, so only code with internal access can set the provider. Each call
        /// replaces any provider set before.
        /// </summary>
        internal static IDynamicPropertiesViewModelBuilder ConfigureViewLoadedProvider(this IDynamicPropertiesViewModelBuilder builder, Func<string, IObservable<Unit>> viewLoadedProvider)
        {
            // This sets the provider on the builder and returns the builder for chaining.
            builder.ViewLoadedProvider = viewLoadedProvider;
            return builder;
        }

        /// <summary>
        /// This picker command uses no conversion. Each execution resolves IPickerService from the
        /// owner's ServiceLocator, asks it for a TValue and writes the pick into valueProperty.
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachPickerCommand<TValue>(
           this IDynamicPropertiesViewModelBuilder builder, 
           IDynamicProperty<ICommand> commandProperty, IDynamicProperty<TValue> valueProperty,
           Action<IAsyncCommandBuilder2<object, Unit>> innerCommandBuilder = null) where TValue : class
        {
            // The owner is read at attach time here, unlike in AttachUserCommand.
            var vm = builder.ParentBuilder.Owner;
            return builder.AttachCommand(
                commandProperty,
                cmdBuilder =>
                {
                    // Execution notification is turned off, and errors are only logged. This
                    // applies to the picker commands below as well.
                    cmdBuilder
                       .GlobalExecutionNotification(false)
                       .Error(ex => vm.Log().Error(ex))
                       .Execute(async ct =>
                       {
                           // parameters is passed explicitly as null, and the command's token is
                           // handed to Pick.
                           var picked = await vm.ServiceLocator.GetInstance<IPickerService>().Pick<TValue>(ct, parameters: null);
                           // A null pick means nothing was chosen. The value property is then left
                           // unchanged.
                           if (picked != null)
                           {
                               // Here Value acts as an observer, so OnNext writes the picked item
                               // into the property. The calculated overloads read the same member
                               // as an observable.
                               valueProperty.Value.OnNext(picked);
                           }
                       });

                    // The caller's builder runs after the defaults, so it can override Error or
                    // Execute.
                    if (innerCommandBuilder != null)
                        innerCommandBuilder(cmdBuilder);

                    // The same builder that was changed above is returned, so the command provider
                    // receives the configured instance.
                    return cmdBuilder;
                }
            );
        }

        /// <summary>
        /// Allow to signal that a picker command need to be attached
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachPickerCommand<TPick, TValueProperty>(
            this IDynamicPropertiesViewModelBuilder builder,
            IDynamicProperty<ICommand> commandProperty, IDynamicProperty<TValueProperty> valueProperty,
            Func<TPick, TValueProperty> conversion = null,
            Action<IAsyncCommandBuilder2<object, Unit>> innerCommandBuilder = null)
            where TPick : class
        {
            // The owner is captured once, at attach time, and the closures below use this view
            // model.
            var vm = builder.ParentBuilder.Owner;
            return builder.AttachCommand(
                commandProperty,
                cmdBuilder =>
                {
                    cmdBuilder
                       .GlobalExecutionNotification(false)
                       .Error(ex => vm.Log().Error(ex))
                       .Execute(async ct =>
                       {
                           // The service is asked for a TPick, which can differ from the
                           // property's type. Conversion bridges the two types.
                           var picked = await vm.ServiceLocator.GetInstance<IPickerService>().Pick<TPick>(ct, parameters: null);
                           if (picked != null)
                           {
                               // With no conversion, the picked item is converted through
                               // Conversion().To; a given conversion replaces that step. Only
                               // non-null picks are converted.
                               var value = conversion == null ? picked.Conversion().To<TValueProperty>() : conversion(picked);
                               // The converted value is pushed even when it is null, because only
                               // the picked item is checked for null.
                               valueProperty.Value.OnNext(value);
                           }
                       });

                    // The caller hook runs last, as in the single-type picker, so its settings
                    // override the defaults above.
                    if (innerCommandBuilder != null)
                        innerCommandBuilder(cmdBuilder);

                    return cmdBuilder;
                }
            );
        }
        /// <summary>
        /// Allow to signal that a picker command need to be attached, with an asynchronous conversion of the picked value
        /// </summary>
        public static IDynamicPropertiesViewModelBuilder AttachPickerCommand<TPick, TValueProperty>(
            this IDynamicPropertiesViewModelBuilder builder,
            IDynamicProperty<ICommand> commandProperty, IDynamicProperty<TValueProperty> valueProperty,
            Func<CancellationToken, TPick, Task<TValueProperty>> conversion,
            Action<IAsyncCommandBuilder2<object, Unit>> innerCommandBuilder = null)
            where TPick : class
        {
            // This fails at attach time rather than on first execution.
            conversion.Validation().NotNull("conversion");
            
            // The owner is captured at attach time, after validation, so an invalid call fails
            // before the owner is read.
            var vm = builder.ParentBuilder.Owner;

            

            return builder.AttachCommand(
                commandProperty,
                cmdBuilder =>
                {
                    cmdBuilder
                       .GlobalExecutionNotification(false)
                       .Error(ex => vm.Log().Error(ex))
                       .Execute(async ct =>
                       {
                           // The service lookup and the pick happen on each execution with the
                           // command's token.
                           var picked = await vm.ServiceLocator.GetInstance<IPickerService>().Pick<TPick>(ct, parameters: null);
                           if (picked != null)
                           {
                               // The same token is passed on, so cancelling the command also
                               // cancels the conversion.
                               var value = await conversion(ct, picked);
                               // If the conversion throws, this OnNext is never reached, so the
                               // property keeps its previous value.
                               valueProperty.Value.OnNext(value);
                           }
                       });

                    // The hook receives the fully configured builder and may replace Execute or
                    // Error.
                    if (innerCommandBuilder != null)
                        innerCommandBuilder(cmdBuilder);

                    return cmdBuilder;
                }
            );
        }

        /// <summary>
        /// This is the contract behind UserCommandDefaultBehavior. Given the owning view model and
        /// a freshly created command builder, it returns the builder that the caller's
        /// configuration is applied to. The returned builder, not necessarily the one passed in, is
        /// the one that reaches the caller.
        /// </summary>
        public interface ICommandConfigurator
        {
            IAsyncCommandBuilder2<TParam, TResult> Configure<TParam, TResult>(ViewModelBase vm, IAsyncCommandBuilder2<TParam, TResult> builder);
        }

        /// <summary>
        /// The token comes first, followed by a page number and a page size.
        /// </summary>
        public delegate Task<T[]> PageFetchAsync<T>(CancellationToken ct, int pageNumber, int pageSize);

        /// <summary>
        /// This page fetch is used by the first paging overload. It takes a page number and a page
        /// size and returns an async value holding that page's items as an array.
        /// </summary>
        public delegate IAsyncValue<T[]> PageFetch<T>(int pageNumber, int pageSize);
    }
} 
