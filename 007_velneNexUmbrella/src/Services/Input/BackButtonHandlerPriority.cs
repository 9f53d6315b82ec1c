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
            return priority._value;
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

        private readonly int _value;
    }
}
