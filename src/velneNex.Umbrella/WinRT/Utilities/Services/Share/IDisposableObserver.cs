using System;

namespace velneNex.Umbrella.WinRT.Utilities.Services.Share
{
	/// <summary>
	/// An observer that is also disposed when its owner no longer needs it (disposing ends it as
	/// a completion would).
	/// </summary>
	public interface IDisposableObserver<in T> : IObserver<T>, IDisposable
	{
	}
}
