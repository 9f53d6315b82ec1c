namespace velneNex.Umbrella.Views.Resources
{
	/// <summary>
	/// Provides access to string resources.
	/// </summary>
	public class LocalizedStrings
	{
        /// <summary>
        /// One static instance is shared by every LocalizedStrings object.
        /// </summary>
        private static readonly MessagingStrings _messaging = new MessagingStrings();
        /// <summary>
        /// This is an instance property so XAML bindings can reach the shared strings.
        /// </summary>
        public MessagingStrings Messaging
	    {
	        get { return _messaging; }
	    }
    }
}
