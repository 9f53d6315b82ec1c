namespace velneNex.Umbrella.Views.Activities.Layouting
{
    using System.Diagnostics.Contracts;
    using System.Threading;
    using System.Threading.Tasks;

    using velneNex.Umbrella.Presentation.Activities.ViewActivities;
    using System;

    /// <summary>
    /// A layout handles layouts and layoutables (which are part of a layout-sets).
    /// </summary>
    public interface ILayout
    {
		/// <summary>
		/// Makes visible one main view and optionnaly some additional views.
		/// </summary>
		/// <param name="ct">A cancellation token.</param>
		/// <param name="mainView">The main view.</param>
		/// <param name="additionalViews">Additional views.</param>
		/// <returns></returns>
		Task MakeVisible(CancellationToken ct, ILayoutable mainView, params ILayoutable[] additionalViews);

		/// <summary>
		/// Clears layout (hides all layoutables).
		/// </summary>
		/// <param name="ct">A cancellation token.</param>
		/// <param name="usePageTransitions">True to force the page animations, otherwise use told by platform.</param>
		/// <returns>A task.</returns>
		Task Clear(CancellationToken ct, bool usePageTransitions = true);

		/// <summary>
		/// Gets and observes all layoutables displayed by this layout
		/// </summary>
		/// <returns></returns>
		IObservable<Layouted[]> GetAndObserveLayouted();
	}
}
