namespace velneNex.Umbrella.Views.Activities.Layouting
{
    using System;
    using System.Diagnostics.Contracts;
    using System.Threading;
    using System.Threading.Tasks;

    using velneNex.Umbrella.Extensions;
    using velneNex.Umbrella.Presentation.Activities.ViewActivities;
    using velneNex.Umbrella.Views.Services.ViewPresenters;

    /// <summary>
    /// A layoutable is an element that can be positionned inside a <see cref="ILayout"/>.
    /// </summary>
    public interface ILayoutable
    {
		/// <summary>
		/// Gets the id of this layoutable.
		/// </summary>
		Guid Id { get; }

		/// <summary>
		/// Gets the "target region name" hint.
		/// </summary>
		string TargetRegionName { get; }

		/// <summary>
		/// Gets the depth of the navigation if it's done. <see cref="Activity.NextDepth"/>.
		/// </summary>
		int Depth { get; }

		/// <summary>
		/// Gets a value associated to the view, used to check if it could be reused.
		/// </summary>
		IViewId ViewId { get; }

		/// <summary>
		/// Creates or reuses the view.
		/// </summary>
		/// <param name="ct">Cancellation token.</param>
		/// <param name="layoutingInfos">Various informations about how the view will be layouted within the <see cref="ILayout"/>.</param>
		/// <returns>A <see cref="ILayoutableView"/>.</returns>
		Task<ILayoutableView> CreateView(CancellationToken ct, LayoutingInfos layoutingInfos);

		/// <summary>
		/// Observes the state of this <see cref="ILayoutable"/>.
		/// </summary>
		/// <returns>An observable of <see cref="LayoutableState"/>.</returns>
		IObservable<LayoutableState> GetAndObserveState();
	}

    /// <summary>
    /// Defines the status of a <see cref="ILayoutable"/> in the current context.
    /// </summary>
    [Flags]
    public enum LayoutableState
    {
        /// <summary>
        /// Default and Valid share bit 1, so a value holding that bit matches both names. The enum
        /// is marked Flags, so states combine by bit, and this means flag checks cannot tell these
        /// two names apart.
        /// </summary>
        Default = 1 << 0,

		Valid = 1 << 0,
    }
}
