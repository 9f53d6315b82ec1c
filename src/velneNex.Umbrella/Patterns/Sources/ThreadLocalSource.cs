using System.Threading;

namespace velneNex.Umbrella.Patterns.Sources
{
	/// <summary>
	/// A value kept per thread (for instance per UI thread, one for each window): each thread
	/// starts with the initial value and sees only what it set itself.
	/// </summary>
	public class ThreadLocalSource<T> : ISource<T>
	{
		private readonly ThreadLocal<T> _value;

		public ThreadLocalSource()
			: this(default(T))
		{
		}

		public ThreadLocalSource(T initialValue)
		{
			_value = new ThreadLocal<T>(() => initialValue);
		}

		public T Value
		{
			get { return _value.Value; }
			set { _value.Value = value; }
		}
	}
}
