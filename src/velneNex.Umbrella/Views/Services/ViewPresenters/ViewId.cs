namespace velneNex.Umbrella.Views.Services.ViewPresenters
{
    /// <summary>
    /// Holds a value and a priority, and CompareTo reports that priority.
    /// </summary>
    public class ViewId : IViewId
    {
        private readonly int _priority;

        public ViewId(string value, int priority)
        {
            _priority = priority;
            Value = value;
        }

        public string Value { get; }

        public int CompareTo(IViewId other)
        {
            return _priority;
        }
    }
}
