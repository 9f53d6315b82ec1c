namespace velneNex.Umbrella.Views.Services.ViewPresenters
{
    /// <summary>
    /// Holds a value and a priority, and CompareTo orders ids by that priority.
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
            // An id of any other type compares as equal.
            var otherId = other as ViewId;
            return otherId == null ? 0 : _priority.CompareTo(otherId._priority);
        }
    }
}
