// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Core.AnimationMetrics
{
	/// <summary>The kinds of animation the system's animation metrics describe.</summary>
	public enum AnimationEffect
	{
		Expand = 0,
		Collapse = 1,
		Reposition = 2,
		FadeIn = 3,
		FadeOut = 4,
		AddToList = 5,
		DeleteFromList = 6,
		AddToGrid = 7,
		DeleteFromGrid = 8,
		AddToSearchGrid = 9,
		DeleteFromSearchGrid = 10,
		AddToSearchList = 11,
		DeleteFromSearchList = 12,
		ShowEdgeUI = 13,
		ShowPanel = 14,
		HideEdgeUI = 15,
		HidePanel = 16,
		ShowPopup = 17,
		HidePopup = 18,
		PointerDown = 19,
		PointerUp = 20,
		DragSourceStart = 21,
		DragSourceEnd = 22,
		TransitionContent = 23,
		Reveal = 24,
		Hide = 25,
		DragBetweenEnter = 26,
		DragBetweenLeave = 27,
		SwipeSelect = 28,
		SwipeDeselect = 29,
		SwipeReveal = 30,
		EnterPage = 31,
		TransitionPage = 32,
		CrossFade = 33,
		Peek = 34,
		UpdateBadge = 35,
	}
}
