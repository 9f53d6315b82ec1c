using System.Diagnostics.CodeAnalysis;


namespace velneNex.Umbrella.WinRT.Utilities.Core.Services.Camera
{
	/// <summary>
	/// The capturing mode of the camera to lunch.
	/// </summary>
	public enum CameraCaptureMode
	{
		/// <summary>
		/// Photo capture mode
		/// </summary>
		Photo,
		
		/// <summary>
		/// Video recording mode.
		/// </summary>
		Video,
		
		/// <summary>
		/// Allows to select between both capture mode.
		/// </summary>
		PhotoOrVideo,
    }
}
