namespace velneNex.Umbrella.Services.Input
{
    /// <summary>
    /// An integer priority with named levels. It converts implicitly to and from int, so any number
    /// can be used as a priority.
    /// </summary>
    public class BackButtonHandlerPriority
    {
        public static implicit operator int(BackButtonHandlerPriority priority)
        {
            // default(BackButtonHandlerPriority), which callers pass for the first place, is 0.
            return priority == null ? 0 : priority._value;
        }

        public static implicit operator BackButtonHandlerPriority(int priority)
        {
            return new BackButtonHandlerPriority(priority);
        }

        private BackButtonHandlerPriority(int value)
        {
            _value = value;
        }

        /// <summary>
        /// ViewActivitiesController is 1000, which is a higher value than AsyncMessaging at 500.
        /// </summary>
        public static BackButtonHandlerPriority ViewActivitiesController { get; } = new BackButtonHandlerPriority(1000);

        public static BackButtonHandlerPriority AsyncMessaging { get; } = new BackButtonHandlerPriority(500);

        /// <summary>
        /// Levels for the handlers of the content: a popup shown over a page first, then the page
        /// itself, then normal and low handlers, all before the ViewActivitiesController goes back.
        /// </summary>
        public static BackButtonHandlerPriority ContentPopup { get; } = new BackButtonHandlerPriority(600);

        public static BackButtonHandlerPriority Page { get; } = new BackButtonHandlerPriority(700);

        public static BackButtonHandlerPriority Normal { get; } = new BackButtonHandlerPriority(800);

        public static BackButtonHandlerPriority Low { get; } = new BackButtonHandlerPriority(900);

        private readonly int _value;
    }
}
