/*
 * Input modes Mouse and Touch, marked as flags, as observed through IUserInteractionService.
 */
using System;

namespace ApplicationFramework.Entities
{
	[Flags]
	public enum InteractionMode
	{
		Mouse, 
		Touch,
	}
}
