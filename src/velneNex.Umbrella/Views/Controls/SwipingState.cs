/*
 * Swipe progress on each side in swiping and swiped steps, short or long; Resting equals NotSwiped
 * at zero.
 */
namespace velneNex.Umbrella.Views.Controls
{
	public enum SwipingState
	{
		NotSwiped = 0,
		Resting = NotSwiped,
		SwipingNear = 1,
		SwipedNear = 2,
		LongSwipingNear = 3,
		LongSwipedNear = 4,
		SwipingFar = 5,
		SwipedFar = 6,
		LongSwipingFar = 7,
		LongSwipedFar = 8,
	}
}
