namespace velneNex.Umbrella.Presentation.Light
{
	/// <summary>
	/// Configuration class for ViewModelBase
	/// </summary>
	public static class ViewModelBaseConfiguration
	{
		/// <summary>
		/// Gets or sets the default value of the builder's <c>RaiseViewEvents</c> for all instances of ViewModelBase.
		/// </summary>
		public static bool? RaiseViewEventsDefault { get; set; }
	}
}
