using System;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;

namespace velneNex.Umbrella.Presentation.Activities.Prerequisites
{
	/// <summary>
	/// Represents the base class for condition definition, containing default implementations.
	/// </summary>
	public abstract class BaseConditionDefinition : IConditionDefinition
	{
		#region IConditionDefinition Members

		/// <summary>
		/// Provides a delegate which will invoke <see cref="IsSatisfied(CancellationToken, IActivity, IServiceLocator)"/>.
		/// </summary>
		/// <returns>Returns a delegate for <see cref="IsSatisfied(CancellationToken, IActivity, IServiceLocator)"/>.</returns>
		public FuncAsync<IActivity, IServiceLocator, bool> IsSatisfied()
			=> IsSatisfied;

		/// <summary>
		/// Provides a delegate which will invoke <see cref="GetAndObserveIsSatisfied(IServiceLocator)"/>.
		/// </summary>
		/// <returns>Returns a delegate for <see cref="GetAndObserveIsSatisfied(IServiceLocator)"/>.</returns>
		public Func<IServiceLocator, IObservable<bool>> GetAndObserveIsSatisfied()
			=> GetAndObserveIsSatisfied;

		/// <summary>
		/// Provides a delegate which will invoke <see cref="Acquire(CancellationToken, IServiceLocator)"/>.
		/// </summary>
		/// <returns>Returns a delegate for <see cref="Acquire(CancellationToken, IServiceLocator)"/>.</returns>
		public FuncAsync<IServiceLocator, PrerequisiteResult> Acquire()
			=> ((ct, svc) => this.Acquire(ct, svc));

		#endregion

		#region Methods to override in child classes.

		/// <summary>
		/// Defines whether or not the condition is currently satisfied.
		/// </summary>
		/// <param name="ct">A cancellation token to observe.</param>
		/// <param name="activity">The activity for which the condition is asked.</param>
		/// <param name="svc">The various services available in the current context</param>
		/// <returns>Returns whether or not the condition is currently satisfied.</returns>
		protected virtual Task<bool> IsSatisfied(CancellationToken ct, IActivity activity, IServiceLocator svc)
			=> GetAndObserveIsSatisfied(svc)?.FirstAsync(ct);

		/// <summary>
		/// Observe <see cref="IsSatisfied(CancellationToken, IActivity, IServiceLocator)"/>.
		/// </summary>
		/// <param name="svc">The various services available in the current context</param>
		/// <returns>Returns the observable of <see cref="IsSatisfied(CancellationToken, IActivity, IServiceLocator)"/>.</returns>
		protected virtual IObservable<bool> GetAndObserveIsSatisfied(IServiceLocator svc)
			=> null;

		/// <summary>
		/// Try to reach a state where <see cref="IsSatisfied(CancellationToken, IActivity, IServiceLocator)"/> will be true.
		/// </summary>
		/// <param name="ct">A cancellation token to observe.</param>
		/// <param name="svc">The various services available in the current context</param>
		/// <returns>Returns the result of acquisition process.</returns>
		protected virtual Task<PrerequisiteResult> Acquire(CancellationToken ct, IServiceLocator svc)
			=> null;

		#endregion
	}
}
