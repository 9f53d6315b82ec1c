/*
 * Fluent extension methods that let a view-model builder describe structured content: fields,
 * groups, sub-content, lists, containers, visibility and enability, and validation rules.
 * StructuredContent registers a build dependency that gets or creates one StructuredContentBuilder
 * per content property, runs the caller's configuration on it, then calls Build. Field, Group,
 * SubContent and List attach their items to the nearest group builder. When given a non-group
 * builder, they recurse to its Owner and throw InvalidOperationException once the chain runs out.
 * Each rule is added to the field's Rules and is disposed with the root builder's host view model
 * subscriptions, so a field must already hang under a root builder before rules are added.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Builder;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.StructuredContent.Builders.Rules;

namespace velneNex.Umbrella.Presentation.StructuredContent.Builders
{
	public static class StructuredContentBuilderExtensions
	{
		/// <summary>
		/// Key prefix for BuilderContext. GetBuilder appends the property name, so each content
		/// property on a view-model builder maps to its own key, and two calls for the same
		/// property name share one builder.
		/// </summary>
		private const string BuilderPropertyName = "ViewModel.StructuredContent.Builder";

		/// <summary>
		/// Shared, case-insensitive e-mail pattern anchored at both ends. FormatEmail reuses it
		/// instead of building a new Regex per field.
		/// </summary>
		private static readonly Regex EmailRegex = new Regex(
				@"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z",
				RegexOptions.CultureInvariant | RegexOptions.Singleline | RegexOptions.IgnoreCase);

		/// <summary>
		/// With a null buildAction nothing is registered, so no builder is looked up or built for
		/// this property. vmBuilder is returned for chaining.
		/// </summary>
		public static T StructuredContent<T>(
			this T vmBuilder,
			IDynamicProperty<IStructuredContentSource> property,
			Action<IStructuredContentBuilder> buildAction = null)
			where T : IViewModelBuilder
		{
			if (buildAction != null)
				vmBuilder.RegisterBuildDependency(
					() =>
					{
						// The builder is fetched inside the registered callback, so the lookup
						// happens only when that callback runs.
						var builder = GetBuilder(vmBuilder, property);
						buildAction(builder);
						// Build comes after buildAction so it sees the finished configuration.
						builder.Build();
					});

			return vmBuilder;
		}

		/// <summary>
		/// Walks Owner links from the given builder upward; a builder that already is an
		/// IStructuredContentBuilder is returned as is.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification = "Value is reassigned.  Not an error.")]
		public static IStructuredContentBuilder GetRootBuilder(this IStructuredContentItemBuilder builder)
		{
			var root = builder;
			while (!(root is IStructuredContentBuilder))
			{
				root = root.Owner;
				// Reaching the top of the chain without finding a root throws a plain Exception
				// rather than returning null.
				if (root == null)
					throw new Exception("not found");
			}
			// The loop only exits when root is an IStructuredContentBuilder, so this cast never
			// yields null.
			return root as IStructuredContentBuilder;
		}

		private static IStructuredContentBuilder GetBuilder(IViewModelBuilder ownerBuilder, IDynamicProperty<IStructuredContentSource> property)
		{
			// For a property named Address the key is
			// "ViewModel.StructuredContent.Builder.Address"; the factory supplies a
			// StructuredContentBuilder bound to the owner and the property.
			return BuilderContext.GetOrCreateBuilder(ownerBuilder, BuilderPropertyName + "." + property.Name, () => new StructuredContentBuilder(ownerBuilder, property));
		}

		public static IStructuredContentFieldBuilder Field(
			this IStructuredContentItemBuilder builder,
			IDynamicProperty property,
			string name = null,
			Action<IStructuredContentFieldBuilder> fieldBuilder = null)
		{
			var owner = builder as IStructuredContentGroupBuilder;
			if (owner != null)
			{
				// With no explicit name the field is keyed by the property's Name.
				name = name ?? property.Name;

				// A field with the same name among the group's direct children is reused, so
				// calling Field twice with one name configures the same field builder.
				var field = owner.Children.OfType<IStructuredContentFieldBuilder>().FirstOrDefault(x => x.Name == name)
					?? new StructuredContentFieldBuilder(owner, property, name);

				owner.Children.Add(field);
				// The configuration action runs after the field is in the group, so it acts on the
				// attached field.
				if (fieldBuilder != null)
					fieldBuilder(field);

				return field;
			}
			// A non-group builder, such as a field, forwards to its owner, so Field called on a
			// field adds a sibling in the same group.
			if (builder.Owner == null)
				throw new InvalidOperationException("Owner group is null.");

			return builder.Owner.Field(property, name, fieldBuilder);
		}

		public static IStructuredContentFieldBuilder<T> Field<T>(
			this IStructuredContentItemBuilder builder,
			IDynamicProperty<T> property,
			string name = null,
			Action<IStructuredContentFieldBuilder> fieldBuilder = null)
		{
			var owner = builder as IStructuredContentGroupBuilder;
			if (owner != null)
			{
				name = name ?? property.Name;

				// Only children typed IStructuredContentFieldBuilder<T> are matched, so a
				// same-named field of another data type is not reused and a new one is created.
				var field = owner.Children.OfType<IStructuredContentFieldBuilder<T>>().FirstOrDefault(x => x.Name == name)
					?? new StructuredContentFieldBuilder<T>(owner, property, name);

				owner.Children.Add(field);
				if (fieldBuilder != null)
					fieldBuilder(field);

				return field;
			}
			if (builder.Owner == null)
				throw new InvalidOperationException("Owner group is null.");

			return builder.Owner.Field(property, name, fieldBuilder);
		}

		public static IStructuredContentFieldBuilder Display<T>(
			this IStructuredContentItemBuilder builder,
			IDynamicProperty<T> property,
			string name = null,
			Action<IStructuredContentFieldBuilder> subBuilder = null)
		{
			// Casting to IDynamicProperty picks the non-generic Field overload. The result is then
			// made read-only and its DataType set to typeof(T) through the Type<TData> overload.
			var result = builder.Field((IDynamicProperty)property, name, subBuilder)
						.ReadOnly()
						.Type<T>();

			return result;
		}

		public static IStructuredContentItemBuilder Group(
			this IStructuredContentItemBuilder builder,
			string name,
			Action<IStructuredContentGroupBuilder> groupBuilder)
		{
			var owner = builder as IStructuredContentGroupBuilder;
			if (owner != null)
			{
				// Unlike Field, no lookup by name happens; every call adds a new group.
				var subForm = new StructuredContentGroupBuilder(owner, name);
				owner.Children.Add(subForm);

				// groupBuilder is invoked without a null check, so callers must supply it.
				groupBuilder(subForm);
				// Returns the builder passed in, not the new group, so chained calls continue at
				// the caller's level.
				return builder;
			}
			if (builder.Owner == null)
				throw new InvalidOperationException("Owner group is null.");

			return builder.Owner.Group(name, groupBuilder);
		}

		public static TBuilder Container<TBuilder>(this TBuilder builder, string name, double priority = 0)
			where TBuilder : IStructuredContentItemBuilder
		{
			// Appends a container definition; the default priority is 0.
			builder.Containers.Add(new StructuredContentContainerDefinition(name, priority));
			return builder;
		}

		public static TBuilder InnerContainer<TBuilder>(this TBuilder builder, string name)
			where TBuilder : IStructuredContentItemBuilder
		{
			// Takes the highest existing priority, caps it at 0 and subtracts 1. With containers
			// at 3 and -2 the max is 3, capped to 0, so the new container gets -1.
			var priority = builder.Containers.Select(x => x.Priority).MaxOrDefault();
			if (priority > 0)
				priority = 0;

			builder.Containers.Add(new StructuredContentContainerDefinition(name, priority - 1));
			return builder;
		}

		public static TBuilder OuterContainer<TBuilder>(this TBuilder builder, string name)
			where TBuilder : IStructuredContentItemBuilder
		{
			// Takes the highest existing priority, raises it to at least 0 and adds 1. With 2 and
			// -1 the result is 3; with only -3 it is capped to 0 and becomes 1.
			var priority = builder.Containers.Select(x => x.Priority).MaxOrDefault();
			if (priority < 0)
				priority = 0;

			builder.Containers.Add(new StructuredContentContainerDefinition(name, priority + 1));
			return builder;
		}

		public static IStructuredContentItemBuilder SubContent<T>(
			this IStructuredContentItemBuilder builder,
			IDynamicProperty<T> property,
			Func<T, IDynamicProperty<IStructuredContentSource>> formPropertySelector,
			string templateName,
			Action<IStructuredContentItemBuilder> subBuilder = null,
			string name = null)
		{
			// Each new value of property is mapped through formPropertySelector to that value's
			// content-source stream, which SelectManyDisposePrevious flattens into one observable.
			var formSource = property.Value.SelectManyDisposePrevious(
				x => formPropertySelector(x).Value);

			// The sub-content is named after the outer property unless a name is given.
			return builder.SubContent(formSource, templateName, subBuilder, name: name ?? property.Name);
		}

		public static IStructuredContentItemBuilder SubContent(
			this IStructuredContentItemBuilder builder,
			IObservable<IStructuredContentSource> subFormSource,
			string templateName,
			Action<IStructuredContentItemBuilder> subBuilder = null,
			string name = null)
		{
			var owner = builder as IStructuredContentGroupBuilder;
			if (owner != null)
			{
				var subForm = new StructuredContentSubFormBuilder(owner, name, subFormSource);
				owner.Children.Add(subForm);

				// The template is applied first, then subBuilder configures the sub-form.
				subForm.Template(templateName);
				if (subBuilder != null)
					subBuilder(subForm);

				// Returns the new sub-form rather than the caller, so chained calls configure the
				// sub-form itself; Group and List return the caller instead.
				return subForm;
			}
			if (builder.Owner == null)
				throw new InvalidOperationException("Owner group is null.");

			return builder.Owner.SubContent(subFormSource, templateName, subBuilder, name);
		}

		public static IStructuredContentItemBuilder List<TCollection, TItem>(
			this IStructuredContentItemBuilder builder,
			IDynamicProperty<TCollection> viewModelsCollection,
			Func<TItem, IDynamicProperty<IStructuredContentSource>> subFormSelector,
			string templateName,
			Action<IStructuredContentItemBuilder> subBuilder = null,
			IScheduler scheduler = null)
			where TCollection : INotifyCollectionChanged, IEnumerable<TItem>
			where TItem : class
		{
			// For each collection the property yields, an inner observable emits a snapshot array
			// at once, then a fresh snapshot on every collection change. Errors from the change
			// stream are swallowed by the empty handler, so they do not end the list stream.
			var viewModelsCollectionSource = viewModelsCollection.Value.SelectManyDisposePrevious(
					collection =>
						Observable.Create<TItem[]>(observer =>
							{
								// first emit the initial content.
								observer.OnNext(collection.ToArray());

								// next, listen for the collection to change and push that.
								var disposeChanged = collection.ObserveCollection().Subscribe(
									args => observer.OnNext(collection.ToArray()),
									ex => { });

								// Disposing the inner subscription only releases the
								// collection-change subscription.
								return disposeChanged;
							}))
						.ObserveOn(scheduler ?? Schedulers.Default);

			// The list takes the collection property's Name; emissions are delivered on the given
			// scheduler or Schedulers.Default.
			return builder.List(
					viewModelsCollectionSource,
					subFormSelector,
					templateName,
					subBuilder,
					viewModelsCollection.Name);
		}

		public static IStructuredContentItemBuilder List<T>(
			this IStructuredContentItemBuilder builder,
			IDynamicProperty<T[]> viewModelsCollectionSource,
			Func<T, IDynamicProperty<IStructuredContentSource>> subFormSelector,
			string templateName,
			Action<IStructuredContentItemBuilder> subBuilder = null)
			where T : class
		{
			// Forwards the array property's value stream and uses its Name as the list name.
			return builder.List(viewModelsCollectionSource.Value, subFormSelector, templateName, subBuilder, viewModelsCollectionSource.Name);
		}

		public static IStructuredContentItemBuilder List<T>(
			this IStructuredContentItemBuilder builder,
			IObservable<T[]> viewModelsCollectionSource,
			Func<T, IDynamicProperty<IStructuredContentSource>> subFormSelector,
			string templateName,
			Action<IStructuredContentItemBuilder> subBuilder = null,
			string name = null)
			where T : class
		{
			var owner = builder as IStructuredContentGroupBuilder;
			if (owner != null)
			{
				// The list builder works with untyped items, so the selector casts each back to T;
				// an item that is not a T throws InvalidCastException.
				var list = new StructuredContentListBuilder(
					owner,
					name,
					viewModelsCollectionSource,
					x => subFormSelector((T)x));

				owner.Children.Add(list);

				// The template is set before subBuilder runs, so subBuilder can still override it.
				list.Template(templateName);
				if (subBuilder != null)
					subBuilder(list);

				// Returns the caller, not the list, so chained calls continue at the caller's
				// level.
				return builder;
			}
			if (builder.Owner == null)
				throw new InvalidOperationException("Owner group is null.");

			return builder.Owner.List(viewModelsCollectionSource, subFormSelector, templateName, subBuilder, name);
		}

		public static TBuilder Label<TBuilder>(this TBuilder builder, string label)
			where TBuilder : IStructuredContentItemBuilder
		{
			builder.Label = label;
			return builder;
		}

		public static TBuilder Template<TBuilder>(this TBuilder builder, string definitionName)
			where TBuilder : IStructuredContentItemBuilder
		{
			// Overwrites any earlier template name; SubContent and List rely on this ordering.
			builder.TemplateName = definitionName;
			return builder;
		}

		/// <summary>
		/// Keeps the caller's builder type for chaining. The Type&lt;TData&gt; overload below
		/// returns the non-generic field interface instead.
		/// </summary>
		public static TBuilder Type<TBuilder>(this TBuilder builder, Type type)
			where TBuilder : IStructuredContentFieldBuilder
		{
			builder.DataType = type;
			return builder;
		}

		public static IStructuredContentFieldBuilder Type<TData>(this IStructuredContentFieldBuilder builder)
		{
			builder.DataType = typeof(TData);
			return builder;
		}

		public static IStructuredContentFieldBuilder ReferenceData<TData>(this IStructuredContentFieldBuilder builder, IObservable<TData> source)
		{
			// A second source only logs a warning; the assignment below still replaces the first.
			if (builder.ReferenceDataSource != null)
				builder.Log().Warn("ReferenceDataSource already defined");

			// A source already typed IObservable<object> is used as is. Otherwise each value is
			// boxed via Select; an IObservable<int>, for example, is not an IObservable<object>
			// and takes the Select path.
			builder.ReferenceDataSource = source as IObservable<object> ?? source.Select(x => (object)x);
			return builder;
		}

		public static IStructuredContentFieldBuilder ReferenceData<TData>(
			this IStructuredContentFieldBuilder builder,
			Func<CancellationToken, Task<TData>> source,
			IScheduler scheduler)
		{
			// The task factory becomes an observable through AsyncValue.FromTask on the given
			// scheduler, or Schedulers.Default when null.
			return builder.ReferenceData(AsyncValue.FromTask(source, scheduler ?? Schedulers.Default));
		}

		public static IStructuredContentFieldBuilder ContextualCommand(this IStructuredContentFieldBuilder builder, Func<CancellationToken, Task<System.Windows.Input.ICommand>> commandFactory)
		{
			// Merging with Never keeps the stream from completing after the task delivers its
			// command; a task error still reaches subscribers.
			builder.ContextualCommand = AsyncValue.FromTask(ct => commandFactory(ct))
				.Merge(Observable.Never<System.Windows.Input.ICommand>());

			return builder;
		}

		/// <summary>
		/// Runs reusable configuration inline and returns the builder, so shared setup methods can
		/// sit inside a fluent chain. The overloads below pass up to three extra arguments without
		/// closures.
		/// </summary>
		public static TBuilder Define<TBuilder>(this TBuilder builder, Action<TBuilder> builderAction)
			where TBuilder : IStructuredContentItemBuilder
		{
			builderAction(builder);
			return builder;
		}

		public static TBuilder Define<TBuilder, TParam>(this TBuilder builder, Action<TBuilder, TParam> builderAction, TParam param)
			where TBuilder : IStructuredContentItemBuilder
		{
			builderAction(builder, param);
			return builder;
		}

		public static TBuilder Define<TBuilder, TParam1, TParam2>(this TBuilder builder, Action<TBuilder, TParam1, TParam2> builderAction, TParam1 param1, TParam2 param2)
			where TBuilder : IStructuredContentItemBuilder
		{
			builderAction(builder, param1, param2);
			return builder;
		}

		public static TBuilder Define<TBuilder, TParam1, TParam2, TParam3>(this TBuilder builder, Action<TBuilder, TParam1, TParam2, TParam3> builderAction, TParam1 param1, TParam2 param2, TParam3 param3)
			where TBuilder : IStructuredContentItemBuilder
		{
			builderAction(builder, param1, param2, param3);
			return builder;
		}

		public static TBuilder Data<TBuilder>(this TBuilder builder, string key, object data) where TBuilder : IStructuredContentItemBuilder
		{
			// The indexer overwrites any value already stored under the key.
			builder.CustomData[key] = data;
			return builder;
		}

		public static TBuilder Visibility<TBuilder>(this TBuilder builder, IDynamicProperty<bool> boolProperty)
			where TBuilder : IStructuredContentItemBuilder
		{
			// A bool property is used directly, through an identity selector.
			return builder.Visibility(boolProperty, x => x);
		}

		public static TBuilder Visibility<TBuilder, TProperty>(this TBuilder builder, IDynamicProperty<TProperty> property, Func<TProperty, bool> selector)
			where TBuilder : IStructuredContentItemBuilder
		{
			return builder.Visibility(property.Value.Select(selector));
		}

		public static TBuilder Visibility<TBuilder>(this TBuilder builder, IObservable<bool> visibilitySource)
			where TBuilder : IStructuredContentItemBuilder
		{
			// Each item allows one visibility source; a second call throws, so combine streams
			// first or put the item in a group.
			if (builder.VisibilitySource != null)
				throw new InvalidOperationException(
					"Cannot define more than one visibility source for a field.  Use a group or combine sources.");

			builder.VisibilitySource = visibilitySource;
			return builder;
		}

		public static TBuilder Enability<TBuilder, TProperty>(this TBuilder builder, IDynamicProperty<TProperty> property, Func<TProperty, bool> selector)
			where TBuilder : IStructuredContentItemBuilder
		{
			return builder.Enability(property.Value.Select(selector));
		}

		public static TBuilder Enability<TBuilder>(this TBuilder builder, IDynamicProperty<bool> boolProperty)
			where TBuilder : IStructuredContentItemBuilder
		{
			return builder.Enability(boolProperty, x => x);
		}

		public static TBuilder Enability<TBuilder>(this TBuilder builder, IObservable<bool> enabilitySource)
			where TBuilder : IStructuredContentItemBuilder
		{
			// Same single-source rule as Visibility. Ancestors' enability is combined later by
			// ComputeHierarchicalEnability, not here.
			if (builder.EnabilitySource != null)
				throw new InvalidOperationException(
					"Cannot define more than enability source for a field.  Use a group or combine sources.");

			builder.EnabilitySource = enabilitySource;
			return builder;
		}

		public static TBuilder ReadOnly<TBuilder>(this TBuilder builder) where TBuilder : IStructuredContentItemBuilder
		{
			// Available on any item builder, while ReadWrite below is limited to field builders.
			builder.IsReadonly = true;
			return builder;
		}

		public static TBuilder ReadWrite<TBuilder>(this TBuilder builder) where TBuilder : IStructuredContentFieldBuilder
		{
			builder.IsReadonly = false;
			return builder;
		}

		internal static IObservable<bool> ComputeHierarchicalEnability(this IStructuredContentItemBuilder builder)
		{
			// Climbs owners until one has an EnabilitySource, stopping at the topmost owner even
			// when it has none. Only that nearest ancestor is considered; ancestors above it are
			// not combined here.
			var nearest = builder.Owner;
			while (nearest != null && (nearest.EnabilitySource == null && nearest.Owner != null))
				nearest = nearest.Owner;

			// nearest is null only when the builder has no owner at all.
			var ownerObs = nearest == null ? null : nearest.EnabilitySource;

			// Returns null when neither the ancestor nor this builder has a source, and either
			// single source when only one exists.
			if (ownerObs == null)
				return builder.EnabilitySource;
			if (builder.EnabilitySource == null)
				return ownerObs;

			// Both sources present are ANDed: parent false and self true gives false.
			// CombineLatest emits only after both sources have produced a value.
			return Observable.CombineLatest(ownerObs, builder.EnabilitySource, (fromParent, thisBuilder) => fromParent && thisBuilder);
		}

		#region Rules Decorators - Custom Async and Sync

		public static TBuilder CustomRule<TBuilder, TData>(this TBuilder builder, Func<TData, CancellationToken, Task<bool>> validation, string errorMessage, RuleOperationMode mode = RuleOperationMode.Automatic, RuleResultLevel invalidLevel = RuleResultLevel.Error,
			IScheduler scheduler = null)
			where TBuilder : IStructuredContentFieldBuilder<TData>
		{
			// The field's Property is cast with as, so a property not typed
			// IDynamicProperty<TData> reaches the rule as null. A null scheduler falls back to
			// Schedulers.Default.
			var rule = new BooleanAsyncRule<TData>(builder.Property as IDynamicProperty<TData>, validation, errorMessage, mode, invalidLevel, scheduler ?? Schedulers.Default);

			return builder.AddRule(rule);
		}

		public static TBuilder CustomRule<TBuilder, TData1, TData2>(this TBuilder builder, IDynamicProperty<TData2> property2, Func<TData1, TData2, CancellationToken, Task<bool>> validation, string errorMessage, RuleOperationMode mode = RuleOperationMode.Automatic,
			RuleResultLevel invalidLevel = RuleResultLevel.Error,
			IScheduler scheduler = null)
			where TBuilder : IStructuredContentFieldBuilder<TData1>
		{
			// Property2 is handed to the rule alongside the field's own property; validation
			// receives the field value first, then property2's.
			var rule = new BooleanAsyncRule<TData1, TData2>(builder.Property as IDynamicProperty<TData1>, property2, validation, errorMessage, mode,
				invalidLevel, scheduler ?? Schedulers.Default);

			return builder.AddRule(rule);
		}

		public static TBuilder CustomRule<TBuilder, TData1, TData2, TData3>(this TBuilder builder, IDynamicProperty<TData2> property2, IDynamicProperty<TData3> property3,
			Func<TData1, TData2, TData3, CancellationToken, Task<bool>> validation, string errorMessage, RuleOperationMode mode = RuleOperationMode.Automatic,
			RuleResultLevel invalidLevel = RuleResultLevel.Error,
			IScheduler scheduler = null)
			where TBuilder : IStructuredContentFieldBuilder<TData1>
		{
			// Same as the two-property form, with property3's value passed third to validation.
			var rule = new BooleanAsyncRule<TData1, TData2, TData3>(builder.Property as IDynamicProperty<TData1>, property2, property3, validation, errorMessage, mode,
				invalidLevel, scheduler ?? Schedulers.Default);

			return builder.AddRule(rule);
		}

		public static TBuilder CustomRule<TBuilder, TData>(this TBuilder builder, Func<TData, bool> validation, string errorMessage, RuleOperationMode mode = RuleOperationMode.Automatic, RuleResultLevel invalidLevel = RuleResultLevel.Error,
			IScheduler scheduler = null)
			where TBuilder : IStructuredContentFieldBuilder<TData>
		{
			// Synchronous predicate; the rule still takes a scheduler, defaulting to
			// Schedulers.Default.
			var rule = new BooleanSyncRule<TData>(builder.Property as IDynamicProperty<TData>, validation, errorMessage, mode, invalidLevel, scheduler ?? Schedulers.Default);
			return builder.AddRule(rule);
		}
		#endregion

		#region Rules Decorators

		public static TBuilder Required<TBuilder>(this TBuilder builder, string errorMessage, ushort minLength = 1, RuleOperationMode mode = RuleOperationMode.Automatic,
			RuleResultLevel invalidLevel = RuleResultLevel.Error,
			IScheduler scheduler = null)
			where TBuilder : IStructuredContentFieldBuilder
		{
			// minLength defaults to 1, which is the threshold the rule receives.
			var rule = new PropertyRequiredRule(builder.Property, minLength, mode, errorMessage, invalidLevel, scheduler ?? Schedulers.Default);
			return builder.AddRule(rule);
		}

		public static TBuilder MaxLength<TBuilder>(this TBuilder builder, ushort maxLength, string errorMessage, RuleOperationMode mode = RuleOperationMode.Automatic,
			RuleResultLevel invalidLevel = RuleResultLevel.Error,
			IScheduler scheduler = null)
			where TBuilder : IStructuredContentFieldBuilder
		{
			// maxLength and the message go to the rule together with the untyped field property.
			var rule = new PropertyMaxLengthRule(builder.Property, maxLength, mode, errorMessage, invalidLevel, scheduler ?? Schedulers.Default);
			return builder.AddRule(rule);
		}

		public static TBuilder Format<TBuilder>(this TBuilder builder, Regex regex, string errorMessage, RuleOperationMode mode = RuleOperationMode.Automatic,
			RuleResultLevel invalidLevel = RuleResultLevel.Error,
			IScheduler scheduler = null)
			where TBuilder : IStructuredContentFieldBuilder<string>
		{
			// Limited to string fields; the property is cast to IDynamicProperty<string> for the
			// rule.
			var rule = new PropertyFormatRule(builder.Property as IDynamicProperty<string>, regex, errorMessage, mode, invalidLevel, scheduler ?? Schedulers.Default);
			return builder.AddRule(rule);
		}

		public static TBuilder Format<TBuilder>(this TBuilder builder, string format, string errorMessage, RuleOperationMode mode = RuleOperationMode.Automatic,
			RuleResultLevel invalidLevel = RuleResultLevel.Error,
			IScheduler scheduler = null)
			where TBuilder : IStructuredContentFieldBuilder<string>
		{
			// Each call compiles a new Regex with only CultureInvariant, so matching is
			// case-sensitive unless the pattern says otherwise.
			return builder.Format(
				new Regex(format, RegexOptions.CultureInvariant),
				errorMessage, mode, invalidLevel, scheduler);
		}

		public static TBuilder FormatEmail<TBuilder>(this TBuilder builder, string errorMessage, RuleOperationMode mode = RuleOperationMode.Automatic,
			RuleResultLevel invalidLevel = RuleResultLevel.Error,
			IScheduler scheduler = null)
			where TBuilder : IStructuredContentFieldBuilder<string>
		{
			return builder.Format(EmailRegex, errorMessage, mode, invalidLevel, scheduler);
		}

		public static TBuilder ExternalValidation<TBuilder>(this TBuilder builder, ISubject<IRuleValidationResult, IRuleValidationResult> validationSubject, bool autoResetOnChanged = true, IScheduler scheduler = null)
			where TBuilder : IStructuredContentFieldBuilder
		{
			// The scheduler is passed through as given, without the Schedulers.Default fallback
			// the other rules apply.
			var rule = new PropertyExternalValidationRule(builder.Property, validationSubject, autoResetOnChanged, scheduler);
			return builder.AddRule(rule);
		}

		public static TBuilder ExternalValidation<TBuilder>(this TBuilder builder, IDynamicProperty<IRuleValidationResult> validationProperty, bool autoResetOnChanged = true, IScheduler scheduler = null)
			where TBuilder : IStructuredContentFieldBuilder
		{
			// Uses the property's value stream as the source of external results.
			var rule = new PropertyExternalValidationRule(builder.Property, validationProperty.Value, autoResetOnChanged, scheduler);
			return builder.AddRule(rule);
		}

		private static TBuilder AddRule<TBuilder, TRule>(this TBuilder builder, TRule rule) where TBuilder : IStructuredContentFieldBuilder where TRule : class, IRule, IDisposable
		{
			// The rule is tied to the host view model's subscriptions before it is added. If
			// GetRootBuilder throws, the rule never enters Rules.
			rule.DisposeWith(builder.GetRootBuilder().HostViewModel.Subscriptions);
			builder.Rules.Add(rule);
			return builder;
		}
		#endregion
	}
}
