/*
 * Lets a view model's builder declare child view models that are created later, when the parent
 * builds. All per-parent state lives in the owner's VolatileStore under three keys: the shared
 * ChildrenViewModelBuilder, a composed function applied to child builders, and a dictionary of
 * pending child build delegates. Children fetches or lazily creates the children builder, which
 * registers its own Build as a build dependency of the parent. Each Add records a delegate that
 * waits for any view orchestration task, then creates, names, configures and attaches the child.
 * The composed function is copied into each child's store, so it also reaches grandchildren.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;

namespace velneNex.Umbrella.Presentation.Light
{
	public static partial class ViewModelChildrenExtensions
	{
		/// <summary>
		/// Keys into the owner's VolatileStore, so every builder working on the same owner reads
		/// and writes the same entries.
		/// </summary>
		private const string ChildrenStore = "ViewModel.Children";
		private const string ChildrenBuilder = "ViewModel.Children.Builder";
		private const string ChildrenBuilderViewModelBuilder = "ViewModel.Children.Builder.ViewModelBuilder";

		public static IViewModelBuilder Children(
			this IViewModelBuilder builder, 
			Func<IChildrenViewModelBuilder, IChildrenViewModelBuilder> selector)
		{
			// Reuses the builder already stored for this owner, so repeated Children calls add to
			// one set of children; the selector's return value is ignored.
			var b = GetChildrenBuilder(builder);
			selector(b);

			return builder;
		}

		public static IChildrenViewModelBuilder CreationScheduler(
			this IChildrenViewModelBuilder builder, 
			IScheduler scheduler)
		{
			builder.CreationScheduler = scheduler;
			return builder;
		}

		public static IChildrenViewModelBuilder AppendViewModelBuilder(
			this IChildrenViewModelBuilder builder, 
			Func<IViewModelBuilder, IViewModelBuilder> selector)
		{
			var previousBuilder = FindChildViewModelBuilder(builder.Parent);
			// Composes with any function already stored: appending f and then g stores vmb =>
			// g(f(vmb)), so earlier functions run first on each child builder.
			var newBuilder = previousBuilder == null 
				? selector
				: (Func<IViewModelBuilder, IViewModelBuilder>)(vmb => selector(previousBuilder(vmb)));

			SetChildViewModelBuilder(builder.Parent, newBuilder);

			return builder;
		}

		internal static IChildrenViewModelBuilderInternal Internal(
			this IChildrenViewModelBuilder builder)
		{
			return (IChildrenViewModelBuilderInternal)builder;
		}

		[Obsolete("Use the Children directive on the ViewModel builder instead")]
		public static void RegisterChildViewModels(this ViewModelBase model, params ViewModelBase[] children)
		{
			model.Log().DebugFormat("Registering [{0}] models for [{1}]", children.Length, model.GetType());

			// Folds the children into one Children call, adding each instance in array order; an
			// empty array adds nothing.
			model.Build(b => b.Children(cb => children
				.Aggregate(cb, (acc, child) => acc.Add(child))));
		}

	    private static ChildrenViewModelBuilder GetChildrenBuilder(IViewModelBuilder parentBuilder)
		{
			var store = (IDictionary<string, object>)((IViewModelExtensionSource)parentBuilder.Owner).VolatileStore;
			return (ChildrenViewModelBuilder) store
				.FindOrCreate(ChildrenBuilder, () =>
				{
					var newBuilder = new ChildrenViewModelBuilder(parentBuilder);
					// Runs only when the store has no children builder yet, so the build
					// dependency is registered once per owner.
					parentBuilder.RegisterBuildDependency(() => newBuilder.Build(), true);

					return newBuilder;
				});
		}

		private static Func<IViewModelBuilder, IViewModelBuilder> FindChildViewModelBuilder(IViewModelBuilder builder)
		{
			// Yields null when nothing has been appended for this owner.
			return (Func<IViewModelBuilder, IViewModelBuilder>)((IViewModelExtensionSource)builder.Owner).VolatileStore.Lock
				.Read(s => s.GetValueOrDefault(ChildrenBuilderViewModelBuilder));
		}

		private static void SetChildViewModelBuilder(IViewModelBuilder builder, Func<IViewModelBuilder, IViewModelBuilder> buildingAction)
		{
			((IViewModelExtensionSource)builder.Owner).VolatileStore.Lock
				.Write(d => d[ChildrenBuilderViewModelBuilder] = buildingAction);
		}

		partial class ChildrenViewModelBuilder : IChildrenViewModelBuilder, IChildrenViewModelBuilderInternal
		{
			private readonly IViewModelBuilder _parentBuilder; 

			public ChildrenViewModelBuilder(IViewModelBuilder parentBuilder)
			{
				_parentBuilder = parentBuilder;
				// Immediate by default, so scheduled creations run synchronously on the calling
				// thread unless another scheduler is set.
				CreationScheduler = Scheduler.Immediate;
			}

			public Func<string, IAsyncValue<Unit>> ChildViewModelBuildOrchestration { get; private set; }

			IChildrenViewModelBuilder IChildrenViewModelBuilderInternal.ConfigureChildViewModelBuildOrchestration(
				Func<String, IAsyncValue<Unit>> childViewModelBuildOrchestration)
			{
				ChildViewModelBuildOrchestration = childViewModelBuildOrchestration;
				return this;
			}

			public IScheduler CreationScheduler { get; set; }

			public IViewModelBuilder Parent
			{
				get { return _parentBuilder; }
			}

			public IChildrenViewModelBuilder Add<T>(Action<T> onCreated = null, string viewName = null) where T : ViewModelBase, new()
			{
				return Add(() => new T(), onCreated, viewName);
			}

			public IChildrenViewModelBuilder Add<T>(T instance, Action<T> onCreated = null, string viewName = null) where T : ViewModelBase
			{
				return Add(() => instance, onCreated, viewName);
			}

			public IChildrenViewModelBuilder Add<T>(Func<T> instanceFactory, Action<T> onCreated = null, string viewName = null) where T : ViewModelBase
			{
				Task loaded = null;
				// Orchestration applies only to named children; without a name or a configured
				// orchestration, loaded stays null and the child builds without waiting.
				if (ChildViewModelBuildOrchestration != null && viewName.HasValue())
				{
					// The orchestration is invoked here at Add time, and only its completion is
					// awaited later inside the build delegate.
					loaded = ChildViewModelBuildOrchestration(viewName).ToTask();
				}

				Action<T> onInstanciated = created =>
				{
					if (viewName.HasValue())
					{
						created.Name = viewName;
					}
				};

				return Add(instanceFactory, loaded, onInstanciated, onCreated);
			}

			private IChildrenViewModelBuilder Add<T>(Func<T> instance, Task loaded, Action<T> onInstanciated, Action<T> onCreated) where T : ViewModelBase
			{
				// Keys are the current count as invariant text, so the first child is stored under
				// "0" and the second under "1".
				ChildrenToBuild[ChildrenToBuild.Count.ToString(CultureInfo.InvariantCulture)] =
					() => build();

				return this;

				async Task build()
				{
					if (loaded != null)
					{
						await loaded;
					}

					await BuildChild(instance, onInstanciated, onCreated);
				}
			}

			private async Task BuildChild<T>(Func<T> instance, Action<T> onInstanciated, Action<T> onCreated) where T : ViewModelBase
			{
				var model = instance();
				model.AttachNavigationParametersFrom(_parentBuilder.Owner);

				if (onInstanciated != null)
				{
					onInstanciated(model);
				}

				// Storing the composed function in the child's own store passes it on to the
				// child's children, and it runs before the caller's onCreated.
				var childBuilder = ViewModelChildrenExtensions.FindChildViewModelBuilder(this.Parent);
				if (childBuilder != null)
				{
					model.Build(vmb =>
					{
						SetChildViewModelBuilder(vmb, childBuilder);
						childBuilder(vmb);
						return vmb;
					});
				}

				model.ServiceLocator = _parentBuilder.Owner.ServiceLocator;
				// Ties the child's lifetime to the parent's subscriptions.
				model.DisposeWith(_parentBuilder.Owner.Subscriptions);

				if(onCreated != null)
				{
					onCreated(model);
				}

				((IViewModelExtensionProvider)_parentBuilder.Owner).ApplyExtensions(model);

				try
				{
					var owner = _parentBuilder.Owner;
					// Waits for the parent's view; a failure is logged instead of thrown, leaving
					// the child built but without a view.
					var view = await owner.View;
					model.SetView(view);
				}
				catch(Exception ex)
				{
					this.Log().Error("Failed to set the view".InvariantCultureFormat(), ex);
				}
			}

			private IDictionary<string, Func<Task>> ChildrenToBuild
			{
				get
				{
					IViewModelExtensionSource owner = _parentBuilder.Owner;
					// Creates the pending-children dictionary on first use; the write returns the
					// new dictionary because an assignment expression yields the assigned value.
					var childrenToBuild = owner.VolatileStore.Lock.Read(s => s.GetValueOrDefault(ChildrenStore));
					if(childrenToBuild == null)
					{
						childrenToBuild = owner.VolatileStore.Lock.Write(s => s[ChildrenStore] = new Dictionary<string, Func<Task>>());
					}
					return (IDictionary<string, Func<Task>>)childrenToBuild;					
				}
			}

			private IDisposable ScheduleCreation(Func<Task> action)
			{
				// With the default Immediate scheduler the action has already started when the
				// disposable is returned.
				return CreationScheduler.Schedule(() => action());
			}
		}
	}
}
