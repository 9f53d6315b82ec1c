/*
 * Declares a delegate that loads an entity by id, a fluent builder that adds child view models
 * under a parent builder, and an internal hook that sets a per-name function orchestrating each
 * child's build.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using velneNex.Umbrella.Collections;

namespace velneNex.Umbrella.Presentation.Light
{
	public delegate System.Threading.Tasks.Task<TEntity> EntityFactory<TEntity>(System.Threading.CancellationToken ct, string entityId);

	public interface IChildrenViewModelBuilder
	{
		IViewModelBuilder Parent { get; }

		IScheduler CreationScheduler { get; set; }

		/// <summary>
		/// The Add overloads differ only in how the child is obtained: a given instance, new T()
		/// through the parameterless constructor, or a factory. Each overload returns the builder,
		/// so calls can be chained.
		/// </summary>
		IChildrenViewModelBuilder Add<T>(T instance, Action<T> onCreated = null, string viewName = null) where T : ViewModelBase;

		IChildrenViewModelBuilder Add<T>(Action<T> onCreated = null, string viewName = null) where T : ViewModelBase, new();

		IChildrenViewModelBuilder Add<T>(Func<T> instanceFactory, Action<T> onCreated = null, string viewName = null) where T : ViewModelBase;
	}

	internal interface IChildrenViewModelBuilderInternal
	{
		IChildrenViewModelBuilder ConfigureChildViewModelBuildOrchestration(Func<string, IAsyncValue<Unit>> childViewModelBuildOrchestration);
	}
}
