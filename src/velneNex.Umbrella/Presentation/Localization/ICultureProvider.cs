using System;

namespace velneNex.Umbrella.Presentation.Localization
{
	/// <summary>
	/// Manages global cultures info for an application.
	/// </summary>
	public interface ICultureProvider
	{
		/// <summary>
		/// Information about the currently selected culture.
		/// </summary>
		CultureInfoDecorator Current { get; set; }

		/// <summary>
		/// Observable sequence for observing the current culture.
		/// </summary>
		IObservable<CultureInfoDecorator> CultureInfos { get; }
	}
}
