using System;
using Windows.Foundation;

namespace velneNex.Umbrella.Utilities.Services.ApplicationViewState
{
	/// <summary>
	/// A condition on the window size, given as a predicate.
	/// </summary>
	public sealed class ViewStateCondition : IViewStateCondition
	{
		private readonly Func<Size, bool> _predicate;

		public ViewStateCondition(Func<Size, bool> predicate)
		{
			_predicate = predicate;
		}

		public bool Evaluate(Size size) => _predicate(size);
	}
}
