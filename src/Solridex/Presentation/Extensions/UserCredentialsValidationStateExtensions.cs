/*
 * Maps the authentication credential validation state onto the input control's validation state,
 * one to one for Invalid, Loading and Valid.
 */
using ApplicationFramework.Views.Controls;
using Solridex.Entities.Enums.Authentication;

namespace Solridex.Presentation.Extensions
{
	public static class UserCredentialsValidationStateExtensions
	{
		public static InputValidationState ToInputValidationState(this UserCredentialsValidationState validationState)
		{
			switch (validationState)
			{
				case UserCredentialsValidationState.Invalid:
					return InputValidationState.Invalid;

				case UserCredentialsValidationState.Loading:
					return InputValidationState.Loading;

				case UserCredentialsValidationState.Valid:
					return InputValidationState.Valid;

				// Any other value, including ones outside these three cases, becomes Unknown.
				default:
					return InputValidationState.Unknown;
			}
		}
	}
}
