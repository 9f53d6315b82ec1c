/*
 * Extension methods that configure an ISearchQueryBuilder through fluent calls, each returning the
 * same builder so calls can be chained. Some methods store a single setting on the builder: the
 * query, the item limit, the auto-search flag, the sticky items or the empty-term items. Others
 * append to its SelectionActions or ExternalTriggers lists. Fixed item arrays and history lists
 * are exposed as dynamic properties named by GetKey and bound on the builder's second owner. The
 * history variants keep a most-recent-first list in a settings service and update it whenever an
 * item is selected.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Services.Contract.Settings;

namespace velneNex.Umbrella.Components.Search.Presentation
{
    public static class SearchQueryBuilderExtensions
    {
        /// <summary>
        /// CallerMemberName fills name with the calling method's name unless one is passed, so a
        /// call from AddSticky yields "ViewModel_Components_Search_Queries_" + builder.Type +
        /// "_AddSticky".
        /// </summary>
        private static string GetKey<T>(this ISearchQueryBuilder<T> builder, [CallerMemberName] string name = null)
        {
            return "ViewModel_Components_Search_Queries_" + builder.Type + "_" + name;
        }

        public static ISearchQueryBuilder<T> DisableAutoSearch<T>(this ISearchQueryBuilder<T> builder)
        {
            // Only the flag is changed; the query and other settings stay as configured.
            builder.IsAutoSearchEnabled = false;

            // Fluent API conveniency
            return builder;
        }
        public static ISearchQueryBuilder<T> AddSticky<T>(this ISearchQueryBuilder<T> builder, params T[] stickyItems)
        {
            var propertyName = builder.GetKey();

            // The property is looked up on the third owner, while the next step binds its value by
            // name on the second owner. The bound lambda returns the captured array.
            builder.StickyItems = builder.Owner.Owner.Owner.GetProperty<T[]>(propertyName);

            builder.Owner.Owner.Properties(pb => pb
                .Attach(builder.StickyItems.Name ,() => stickyItems)
            );

            return builder;
        }

        public static ISearchQueryBuilder<T> AddSticky<T>(this ISearchQueryBuilder<T> builder, IDynamicProperty<T[]> stickyItems)
        {
            // The caller's property is used as-is, and nothing is attached to any owner.
            builder.StickyItems = stickyItems;


            return builder;
        }

        public static ISearchQueryBuilder<T> Search<T>(this ISearchQueryBuilder<T> builder, Func<CancellationToken, string, Task<T[]>> query)
        {
            // The query receives a cancellation token and the term text, and returns the matching
            // items.
            builder.Query = query;

            return builder;
        }

        /// <summary>
        /// Defines the items to display when the current user input is an empty string.
        /// </summary>
        /// <typeparam name="T">The type of the items to display.</typeparam>
        /// <param name="builder">The search builder which is provided by the VM.</param>
        /// <param name="emptyResultProvider">An observable which will yield the display items when the user input is empty.</param>
        public static ISearchQueryBuilder<T> WhenTermIsEmpty<T>(this ISearchQueryBuilder<T> builder, IDynamicProperty<T[]> emptyResultProvider)
        {
            builder.EmptyTermItems = emptyResultProvider;

            return builder;
        }

        /// <summary>
        /// Defines the items to display when the current user input is an empty string.
        /// </summary>
        /// <typeparam name="T">The type of the items to display.</typeparam>
        /// <param name="builder">The search builder which is provided by the VM.</param>
        /// <param name="emptyResultProvider">The fixed set of item to display when the user input is empty.</param>
        public static ISearchQueryBuilder<T> WhenTermIsEmpty<T>(this ISearchQueryBuilder<T> builder, params T[] emptyResultProvider)
        {
            var propertyName = builder.GetKey();

            // As in AddSticky, the property comes from the third owner and its value is bound on
            // the second.
            builder.EmptyTermItems = builder.Owner.Owner.Owner.GetProperty<T[]>(propertyName);

            builder.Owner.Owner.Properties(pb => pb
                .Attach(builder.EmptyTermItems.Name , () => emptyResultProvider)
            );

            return builder;
        }

        public static ISearchQueryBuilder<T> WhenTermIsEmptyDisplayHistory<T>(
            this ISearchQueryBuilder<T> builder,
            ISettingsService<string> settingsService,
            string searchName = null,
            int count = 5,
            bool alsoSaveStickyItems = false)
        {
            var propertyName = builder.GetKey();
            // Without searchName, the settings key ends with the full type name of the second
            // owner, so every instance of that view model type shares one history.
            var settingsKey = builder.GetKey(searchName ?? builder.Owner.Owner.GetType().FullName);

            var owner = builder.Owner.Owner;

            builder.EmptyTermItems = owner.Owner.GetProperty<T[]>(propertyName);

            // The empty-term items come from the stored history, with an empty array as the
            // default when nothing is stored yet.
            owner.Properties(pb => pb.Attach(builder.EmptyTermItems.Name,
                () => settingsService.GetValue(settingsKey, () => new T[0])
            ));

            builder.SelectionActions.Add(async (ct, item) =>
            {
                // Items currently among the sticky items are left out of the history unless
                // alsoSaveStickyItems is set.
                if (!alsoSaveStickyItems && builder.StickyItems != null && (await builder.StickyItems).Contains(item))
                    return;

                // Take(1) makes the sequence complete after its first value so that ToTask can
                // finish with the current stored array.
                var items = await settingsService.GetValue(settingsKey, () => new T[0])
                    .Take(1)
                    .ToTask(ct);

                // The selected item goes first, and duplicates are removed by T's default
                // equality. With stored [B, C, A] and count 3, selecting A gives [A, B, C] and
                // selecting D gives [D, B, C].
                var newItems = new[] { item }
                    .Concat(items)
                    .Distinct()
                    .Take(count)
                    .ToArray();

                await settingsService.SetValue(settingsKey, newItems)
                    .ToTask(ct);
            });

            return builder;
        }

        public static ISearchQueryBuilder<T> WhenTermIsEmptyDisplayHistory<T>(
            this ISearchQueryBuilder<T> builder,
            ISettingsService<string> settingsService,
            Func<CancellationToken, Task<string>> searchName = null,
            int count = 5,
            bool alsoSaveStickyItems = false)
        {
            var propertyName = builder.GetKey();

            var owner = builder.Owner.Owner;


            // Carries the settings key from the build step to the property and the selection
            // action, whose awaits wait until the build step has run.
            var getSettingsKey = new TaskCompletionSource<string>();
            builder.AppendBuild(async () =>
            {// When view model dispose
                try
                {
                    // Disposing the owner's Subscriptions cancels the token, which cancels the key
                    // task if it is still pending. Leaving the using block also cancels the token,
                    // but TrySetCanceled then has no effect because the result is already set.
                    using (var dispose = new CancellationDisposable().DisposeWith(builder.Owner.Owner.Owner.Subscriptions))
                    {
                        var dct = dispose.Token;
                        dct.Register(() => getSettingsKey.TrySetCanceled());

                        // Any exception thrown while getting the name reaches the catch block and
                        // faults the key task.
                        var name = await searchName(dispose.Token);

                        // An empty or missing name falls back to the second owner's full type
                        // name, as in the string overload.
                        if (!name.HasValue())
                            name = builder.Owner.Owner.GetType().FullName;

                        var settingsKey = builder.GetKey(name);
                        getSettingsKey.TrySetResult(settingsKey);
                    }
                }
                catch (Exception ex)
                {
                    getSettingsKey.TrySetException(ex);
                }
            });

            builder.EmptyTermItems = owner.Owner.GetProperty<T[]>(propertyName);

            // FromAsync waits on the key task only after subscription, then SelectMany switches to
            // the stored history stream for that key.
            owner.Properties(pb => pb.Attach(builder.EmptyTermItems.Name,
                () => Observable
                    .FromAsync(ct => getSettingsKey.Task)
                    .SelectMany(settingsKey => settingsService.GetValue(settingsKey, () => new T[0]))
            ));

            builder.SelectionActions.Add(async (ct, item) =>
            {
                if (!alsoSaveStickyItems && builder.StickyItems != null && (await builder.StickyItems).Contains(item))
                    return;

                // Throws if the key task was cancelled or faulted, so no history is written in
                // that case.
                var settingsKey = await getSettingsKey.Task;

                var items = await settingsService.GetValue(settingsKey, () => new T[0])
                    .Take(1)
                    .ToTask(ct);

                var newItems = new[] { item }
                    .Concat(items)
                    .Distinct()
                    .Take(count)
                    .ToArray();

                await settingsService.SetValue(settingsKey, newItems)
                    .ToTask(ct);
            });

            return builder;
        }

        public static ISearchQueryBuilder<T> WhenUserSelectValue<T>(this ISearchQueryBuilder<T> builder,
            IDynamicProperty<ICommand> commandProperty)
        {
            builder.SelectionActions.Add(async (ct, item) =>
            {
                // Awaiting the property gives the current command, which runs only when CanExecute
                // accepts the selected item.
                var command = await commandProperty;
                if (command.CanExecute(item))
                    command.Execute(item);
            });
            return builder;
        }

        public static ISearchQueryBuilder<T> WhenUserSelectValue<T>(this ISearchQueryBuilder<T> builder,
            Func<CancellationToken, T, Task> execute)
        {
            builder.SelectionActions.Add(execute);
            return builder;
        }

        public static ISearchQueryBuilder<T> MaxItems<T>(this ISearchQueryBuilder<T> builder, int maxItems)
        {
            // The value is stored without any check.
            builder.Limit = maxItems;
            return builder;
        }

        public static ISearchQueryBuilder<T> RefreshWhen<T>(this ISearchQueryBuilder<T> builder, Func<IObservable<Unit>> trigger, string triggerName)
        {
            // The trigger factory is called each time resultTrigger is invoked, and every value it
            // emits is logged under triggerName before it is passed on.
            Func<IObservable<Unit>> resultTrigger = () =>
                trigger().Do(_ => builder.Log().InfoFormat("Refresh search query due to trigger : {0}", triggerName));

            builder.ExternalTriggers.Add(resultTrigger);
            return builder;
        }

        public static ISearchQueryBuilder<T> RefreshWhenPropertyChanged<T>(this ISearchQueryBuilder<T> builder,
            IDynamicProperty propertyTrigger)
        {
            return builder.RefreshWhen(
                () => propertyTrigger.Value.SelectUnit().Skip(1),
                propertyTrigger.Name);
        }
    }
}
