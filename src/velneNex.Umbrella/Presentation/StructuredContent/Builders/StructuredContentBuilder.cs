/*
 * Turns a structured-content builder tree into a reactive tree of content groups and fields, and
 * publishes that tree through the builder's dynamic source property. Build wraps the root builder
 * in a ContentGroup. For each visibility value of a child builder, the group creates a nested
 * group, sub-form, list or field. Every group merges its children's validation streams into one
 * throttled result, and it can also validate on demand by awaiting each child. Enability starts
 * from a one-value replay subject that a ContentSource can push into, and sub-forms and list items
 * are subscribed to their parent's enability. The created objects are disposed with the host view
 * model's subscriptions.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using velneNex.Umbrella.Builder;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.StructuredContent.Fields;
using System.Globalization;
namespace velneNex.Umbrella.Presentation.StructuredContent.Builders
{
	/// <summary>
	/// Root builder of the tree; it has no parent and takes its name from the source property.
	/// </summary>
	internal class StructuredContentBuilder : StructuredContentGroupBuilder, IStructuredContentBuilder
	{
		private readonly IDynamicProperty<IStructuredContentSource> _sourceProperty;

		private readonly BuilderContext<IViewModelBuilder> _context;

		public IDynamicProperty<IStructuredContentSource> SourceProperty
		{
			get { return _sourceProperty; }
		}

		public ViewModelBase HostViewModel
		{
			get { return _context.Owner.Owner; }
		}

		internal StructuredContentBuilder(IViewModelBuilder owner, IDynamicProperty<IStructuredContentSource> property)
			: base(null, property.Name)
		{
			_sourceProperty = property;
			_context = new BuilderContext<IViewModelBuilder>(owner);
			// Set explicitly so that children with no IsReadonly of their own inherit false
			// through Owner.IsReadonly when they are built.
			IsReadonly = false;
		}

		void IBuilder.AppendBuild(Action action)
		{
			// Actions are handed to the builder context rather than run here.
			_context.AppendBuildDependency(action);
		}

		void IBuilder.Build()
		{
			// Seeded with true, so the whole tree starts enabled until ContentSource.SetEnability
			// pushes another value.
			var containerEnability = new ReplayOneSubject<bool>(Scheduler.Immediate);

			containerEnability.OnNext(true);

			// An existing source is AND-combined with the container value, e.g. source true and
			// container false gives false.
			EnabilitySource = (EnabilitySource == null) ? containerEnability : EnabilitySource.CombineLatest(containerEnability, (x, y) => x && y);

			// Children copy their owner's EnabilitySource when they are built, which can already
			// happen while the group is constructed, so the combined source must be assigned
			// before this line.
			var source = new ContentSource(new ContentGroup(this, GetContainers()).DisposeWith(HostViewModel.Subscriptions), containerEnability)
				.DisposeWith(HostViewModel.Subscriptions);

			SourceProperty.Value.OnNext(source);

			containerEnability.DisposeWith(HostViewModel.Subscriptions);
		}

		/// <summary>
		/// Shared base for groups; subclasses feed _childrenSource, and the base derives
		/// ValidationResult from whatever children it publishes.
		/// </summary>
		private class ContentGroupBase : IContentGroup, IDisposable
		{
			private readonly ReplayOneSubject<IRuleValidationResult[]> _validationResult;

			protected readonly ReplayOneSubject<IContentFieldBase[]> _childrenSource;

			private readonly IDisposable _validationSubscription;

			private static readonly IRuleValidationResult[] EmptyResults = new IRuleValidationResult[0];

			public string Name { get; private set; }

			public string Label { get; private set; }

			public IContentDefinition Definition { get; private set; }

			public IObservable<bool> Enability { get; private set; }

			public IDictionary<string, object> CustomData { get; private set; }

			public IObservable<IRuleValidationResult[]> ValidationResult
			{
				get { return _validationResult; }
			}

			public IObservable<IContentFieldBase[]> ChildrenSource
			{
				get { return _childrenSource; }
			}

			protected ContentGroupBase(IStructuredContentItemBuilder builder, IEnumerable<StructuredContentContainerDefinition> containers)
			{
				Name = builder.Name;
				Label = builder.Label;
				// A group without a template name gets the shared empty definition, and its
				// containers are ignored.
				Definition = string.IsNullOrEmpty(builder.TemplateName) ? ContentDefinition.Empty : new ContentDefinition(builder.TemplateName, containers);
				CustomData = builder.CustomData;
				Enability = builder.ComputeHierarchicalEnability();

				_validationResult = new ReplayOneSubject<IRuleValidationResult[]>(Scheduler.Immediate);
				_childrenSource = new ReplayOneSubject<IContentFieldBase[]>(Scheduler.Immediate);
				// For each published children array, the children's ValidationResult streams are
				// combined and flattened into one array. The 15 ms throttle on the default
				// scheduler publishes only the last result of a burst of changes.
				_validationSubscription = ChildrenSource
					.SelectManyDisposePrevious(children =>
					{
						if (!children.Any())
						{
							// A group with no children still emits an empty result straight away.
							return Observable.Return(new IRuleValidationResult[0], Scheduler.Immediate);
						}
						return children.Select(x => x.ValidationResult).CombineLatest(x => x.SelectMany(y => y).ToArray());
					})
					.Throttle(TimeSpan.FromMilliseconds(15), Schedulers.Default)
					.Subscribe(x => { _validationResult.OnNext(x); }, ex => this.Log().Error(ex));
			}

			public async Task<IRuleValidationResult[]> ValidateRulesAndGetResults(CancellationToken ct, bool forced = false)
			{
				this.Log().WarnFormat("{0}: ValidateRulesAndGetResults()", this);

				// Reads the current children array from the replay subject and waits until one has
				// been published.
				var children = await ChildrenSource.FirstAsync(ct);

				if (children.None())
				{
					this.Log().WarnFormat("{0}: No Children, returning SUCCESS", this);

					return EmptyResults;
				}

				this.Log().WarnFormat("{0}: Validating inner rules for {1} children", this, children.Length);

				// Children validate concurrently; Task.WhenAll keeps child order in the flattened
				// results.
				var validationResults = await Task.WhenAll(children.Select(async c => await c.ValidateRulesAndGetResults(ct, forced))
					.ToArray());

				return validationResults.SelectMany(x => x).Trim().ToArray();
			}

			public override string ToString()
			{
				return string.Format(CultureInfo.InvariantCulture, GetType().Name + "[{0}]", Name);
			}

			public virtual void Dispose()
			{
				// The subject is disposed first, then the subscription that reads it, then the
				// result subject it writes to.
				_childrenSource.Dispose();
				_validationSubscription.Dispose();
				_validationResult.Dispose();
			}
		}

		/// <summary>
		/// Group whose children come from the builder's child builders, one observable per child.
		/// </summary>
		private class ContentGroup : ContentGroupBase
		{
			private readonly IDisposable _subscription;

			internal ContentGroup(IStructuredContentGroupBuilder builder, IEnumerable<StructuredContentContainerDefinition> containers)
				: base(builder, containers)
			{
				var builders = builder.Children;

				if (builders.Any())
				{
					// CombineLatest publishes a children array only after every child has emitted
					// once. Hidden children are null entries and pass through Trim before
					// publishing.
					_subscription = builders
						.Select(BuildChild)
						.CombineLatest()
						.Select(x => x.Trim().ToArray())
						.Subscribe(_childrenSource);
					return;
				}
				// With no child builders, an empty array is published at once, so ChildrenSource
				// readers and ValidateRulesAndGetResults do not wait forever.
				_childrenSource.OnNext(new IContentFieldBase[0]);
				_subscription = Disposable.Empty;
			}

			private IObservable<IContentFieldBase> BuildChild(IStructuredContentItemBuilder builder)
			{
				// A child without a VisibilitySource is treated as always visible.
				return (builder.VisibilitySource ?? Observable.Return(true, Scheduler.Immediate))
					.Select(isVisible =>
					{
						if (!isVisible)
						{
							// A hidden child yields null; the Scan below still disposes the field
							// it replaces.
							return null;
						}
						// Resolves readonly as own value, else owner's, else false. The result is
						// written back into the builder, so later visibility toggles reuse it.
						builder.IsReadonly = builder.IsReadonly ?? builder.Owner.IsReadonly ?? false;
						builder.EnabilitySource = builder.EnabilitySource ?? builder.Owner.EnabilitySource;

						// The type checks run in this order and the first match wins.
						var groupBuilder = builder as StructuredContentGroupBuilder;

						if (groupBuilder != null)
						{
							return new ContentGroup(groupBuilder, groupBuilder.GetContainers());
						}

						var subformBuilder = builder as StructuredContentSubFormBuilder;

						if (subformBuilder != null)
						{
							return new SubFormGroup(subformBuilder, subformBuilder.GetContainers());
						}

						var listBuilder = builder as StructuredContentListBuilder;

						if (listBuilder != null)
						{
							return new ListGroup(listBuilder, listBuilder.GetContainers());
						}

						var fieldBuilder = builder as IStructuredContentFieldBuilder;

						if (fieldBuilder != null)
						{
							// IsReadonly has a value here because it was assigned above.
							return builder.IsReadonly.Value ? (IContentFieldBase)new ContentReadOnlyField(fieldBuilder) : new ContentField(fieldBuilder);
						}

						// Any other builder type raises an error on this child's stream.
						throw new Exception("Unsupported builder " + builder);
					})
					.Scan((IContentFieldBase previous, IContentFieldBase newField) =>
					{
						(previous as IDisposable)?.Dispose();
						// Each new visibility value disposes the previous field, so toggling true,
						// false, true creates a new field and disposes the old one each time.
						return newField;
					});
			}

			public override void Dispose()
			{
				// Disposes its own child subscription before the base disposes the subjects it
				// feeds.
				_subscription.Dispose();
				base.Dispose();
			}
		}

		/// <summary>
		/// Publishes the current sub-form's content root as its only child and keeps one enability
		/// subscription to that sub-form.
		/// </summary>
		private class SubFormGroup : ContentGroupBase
		{
			private readonly IDisposable _subscription;

			private readonly SerialDisposable _enabilitySubscription = new SerialDisposable();

			public SubFormGroup(StructuredContentSubFormBuilder builder, IEnumerable<StructuredContentContainerDefinition> containers)
				: base(builder, containers)
			{
				_subscription = builder.SubFormSource
					.Do(x =>
					{
						if (Enability != null)
						{
							// Assigning the SerialDisposable disposes the previous sub-form's
							// enability subscription. Errors from Enability are ignored.
							_enabilitySubscription.Disposable = Enability.Subscribe(x.SetEnability, ex => { });
						}
					})
					.Select(x => new IContentFieldBase[] { x.ContentRoot })
					.Subscribe(x => _childrenSource.OnNext(x), ex => this.Log().Error(ex));
			}

			public override void Dispose()
			{
				_enabilitySubscription.Dispose();
				_subscription.Dispose();
				base.Dispose();
			}
		}

		private class ListGroup : ContentGroupBase
		{
			private readonly IDisposable _subscription;

			/// <summary>
			/// Keyed by content root, so the subscription of a removed item can be found and
			/// disposed.
			/// </summary>
			private readonly Dictionary<IContentFieldBase, IDisposable> _enabilitySubscriptions = new Dictionary<IContentFieldBase, IDisposable>(6);

			public ListGroup(StructuredContentListBuilder builder, IEnumerable<StructuredContentContainerDefinition> containers)
				: base(builder, containers)
			{
				// The async handler can be re-entered while it awaits SubFormSelector. The flag,
				// taken by CompareExchange from 0 to 1 and spun on with Task.Yield, runs one
				// update at a time.
				var locked = 0;
				var sourceList = new List<object>();
				var subFormsContentList = new List<IContentFieldBase>();
				_subscription = builder.ViewModelsCollectionSource
					.SelectMany(async (object[] updated, CancellationToken ct) =>
					{
						while (Interlocked.CompareExchange(ref locked, 1, 0) == 1)
						{
							// Busy wait since this is a rare occurence.
							await Task.Yield();
						}
						try
						{
							// Remove old values.
							var removedIndexes = sourceList.Except(updated).Select(x => sourceList.IndexOf(x)).OrderByDescending(x => x).ToArray();
							// Indexes are removed from highest to lowest so that earlier removals
							// do not shift later ones, e.g. removing 1 and 3 from five items
							// removes 3 first.
							foreach (var index in removedIndexes)
							{
								var removedContent = subFormsContentList[index];
								sourceList.RemoveAt(index);
								subFormsContentList.RemoveAt(index);

								if (_enabilitySubscriptions.ContainsKey(removedContent))
								{
									var subscription = _enabilitySubscriptions[removedContent];
									_enabilitySubscriptions.Remove(removedContent);
									subscription.Dispose();
								}
							}

							// New items are inserted at their index in the updated array, e.g. [A,
							// C] updated to [A, B, C] inserts B at 1. Their content comes from
							// awaiting SubFormSelector.
							var mising = updated.Except(sourceList).ToArray();

							foreach (var newValue in mising)
							{
								var index = updated.IndexOf(newValue);
								sourceList.Insert(index, newValue);

								var source = await builder.SubFormSelector(newValue);

								subFormsContentList.Insert(index, source.ContentRoot);
								if (Enability != null)
								{
									var subscription = Enability.Subscribe(source.SetEnability, (ex) => { });
									_enabilitySubscriptions[source.ContentRoot] = subscription;
								}
							}

							// Switch existing items.
							for (int i = 0; i < sourceList.Count; i++)
							{
								// By now both lists hold the same items as the updated array. Each
								// mismatch moves the wanted item to position i in both lists, e.g.
								// [B, A] to [A, B]: at i=0, A moves from index 1 to 0.
								var newValue = sourceList[i];
								var collectionValue = updated[i];
								if (newValue.Equals(collectionValue))
								{
									continue;
								}
								var newIndex = sourceList.IndexOf(collectionValue);

								var value = sourceList[newIndex];
								sourceList.RemoveAt(newIndex);
								sourceList.Insert(i, value);

								var item = subFormsContentList[newIndex];
								subFormsContentList.RemoveAt(newIndex);
								subFormsContentList.Insert(i, item);
							}

							// A copy is published, so later changes to the list do not alter
							// arrays already sent.
							return subFormsContentList.ToArray();
						}
						finally
						{
							// Releases the flag even when an update throws.
							locked = 0;
						}
					})
					.Subscribe(_childrenSource);
			}

			public override void Dispose()
			{
				_subscription.Dispose();
				// Disposes the enability subscriptions of items still in the list.
				foreach (var kv in _enabilitySubscriptions)
				{
					kv.Value.Dispose();
				}
				_enabilitySubscriptions.Clear();
				base.Dispose();
			}
		}

		/// <summary>
		/// Field without rules: validation always reports an empty result.
		/// </summary>
		internal class ContentReadOnlyField : IContentReadableField
		{
			private static readonly IRuleValidationResult[] EmptyResults = new IRuleValidationResult[0];

			public string Name { get; private set; }

			public string Label { get; private set; }

			public IContentDefinition Definition { get; private set; }

			public IObservable<bool> Enability { get; private set; }

			public IDictionary<string, object> CustomData { get; private set; }

			/// <summary>
			/// Each access returns a new observable that emits one empty array on the default
			/// scheduler.
			/// </summary>
			public virtual IObservable<IRuleValidationResult[]> ValidationResult { get { return Observable.Return(new IRuleValidationResult[0], Schedulers.Default); } }

			public virtual Task<IRuleValidationResult[]> ValidateRulesAndGetResults(CancellationToken ct, bool forced = false)
			{
				return Task.FromResult(EmptyResults);
			}

			public IObservable<object> Values { get; private set; }

			public IObservable<object> AllValues { get; private set; }

			public IObservable<object> Reference { get; private set; }

			public Type Type { get; private set; }

			public IObservable<ICommand> ContextualCommand { get; private set; }

			public ContentReadOnlyField(IStructuredContentFieldBuilder builder)
			{
				Name = builder.Name;
				Label = builder.Label;
				Enability = builder.ComputeHierarchicalEnability();
				AllValues = builder.Property.Value.Select(x => x.Value);
				// Deferred so each subscriber gets its own isFirst flag. The first message always
				// passes, and later messages sent by this field itself are dropped, so a field
				// does not receive its own writes back.
				Values = Observable.Defer(() =>
				{
					var isFirst = true;
					// Filter ourselves.
					return builder.Property.Value.Where(x => isFirst || x.Source != this).Do(_ => isFirst = false).Select(x => x.Value);
				});
				Type = builder.DataType;
				ContextualCommand = builder.ContextualCommand ?? builder.Owner.ContextualCommand;
				Reference = builder.ReferenceDataSource;
				CustomData = builder.CustomData;
				// The cast requires the builder to be a StructuredContentItemBuilder.
				var containers = ((StructuredContentItemBuilder)builder).GetContainers();
				// Unlike groups, a field keeps a definition when it has containers but no template
				// name.
				if (string.IsNullOrEmpty(builder.TemplateName) && !containers.Any())
				{
					Definition = ContentDefinition.Empty;
				}
				else
				{
					Definition = new ContentDefinition(builder.TemplateName, containers);
				}
			}

			public override string ToString()
			{
				return string.Format(CultureInfo.InvariantCulture, "[{0}]<{1}>", Name, Type);
			}
		}

		/// <summary>
		/// Writable field that owns the builder's rules and writes values back to the builder's
		/// property.
		/// </summary>
		internal class ContentField : ContentReadOnlyField, IContentWritableField
		{
			private readonly IDynamicProperty _property;

			private readonly IRule[] _rules;

			private static readonly IObservable<IRuleValidationResult[]> EmptyValidationResult =
				Observable.Return(new IRuleValidationResult[0], Scheduler.Immediate);

			public ContentField(IStructuredContentFieldBuilder builder)
				: base(builder)
			{
				_property = builder.Property;
				_rules = builder.Rules.ToArray();
			}

			public void SetNewValue(object value)
			{
				// Marks the message with this field as its source, which is how Values filters it
				// out.
				_property.Value.OnNext(new PropertyChangedMessage(this, value));
			}

			public override IObservable<IRuleValidationResult[]> ValidationResult
			{
				get
				{
					if (!_rules.Any())
					{
						return EmptyValidationResult;
					}
					// Each access builds a new combined stream over the rules; with no rules, a
					// shared empty result is returned.
					return _rules.Select(r => r.ObserveResult()).CombineLatest(r => r.ToArray());
				}
			}

			public override async Task<IRuleValidationResult[]> ValidateRulesAndGetResults(CancellationToken ct, bool forced = false)
			{
				// Rules validate concurrently, and results come back in rule order.
				var validationResults = await Task.WhenAll(_rules.Select(async r => await r.Validate(ct, forced)));

				return validationResults;
			}
		}

		private class ContentDefinition : IContentDefinition
		{
			public string TemplateName { get; private set; }

			public string[] Containers { get; private set; }

			public ContentDefinition(string templateName, IEnumerable<StructuredContentContainerDefinition> containers)
			{
				TemplateName = templateName;
				// Container names are ordered by ascending Priority; null containers give an empty
				// array.
				Containers = containers == null ? new string[0] : containers.OrderBy(x => x.Priority).Select(x => x.Name).ToArray();
			}

			internal static readonly ContentDefinition Empty = new ContentDefinition(null, new StructuredContentContainerDefinition[0]);

			public override string ToString()
			{
				return string.Format(CultureInfo.InvariantCulture, "Content[{0}]", TemplateName);
			}
		}

		/// <summary>
		/// Publishes the root group and lets the enability value of the whole tree be set from
		/// outside.
		/// </summary>
		private class ContentSource : IStructuredContentSource, IDisposable
		{
			private readonly IObserver<bool> _enabilityObserver;

			private bool _isDisposed;

			public IContentGroup ContentRoot { get; private set; }

			public ContentSource(IContentGroup contentRoot, IObserver<bool> enabilityObserver)
			{
				_enabilityObserver = enabilityObserver;
				ContentRoot = contentRoot;
			}

			public void SetEnability(bool isEnable)
			{
				// Once disposed, enability pushes are ignored.
				if (!_isDisposed)
				{
					_enabilityObserver.OnNext(isEnable);
				}
			}

			public void Dispose()
			{
				// Only sets the flag; the root and the enability subject are disposed through the
				// host's subscriptions.
				_isDisposed = true;
			}
		}
	}
}
