using System;

namespace velneNex.Umbrella.Disposables
{
	/// <summary>
	/// A disposable that does nothing.
	/// </summary>
	public sealed class NullDisposable : IDisposable
	{
		public static readonly NullDisposable Instance = new NullDisposable();

		private NullDisposable()
		{
		}

		public void Dispose()
		{
		}
	}
}
