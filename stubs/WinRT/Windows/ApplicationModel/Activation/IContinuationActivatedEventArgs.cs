// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation.Collections;

namespace Windows.ApplicationModel.Activation
{
	public interface IContinuationActivatedEventArgs : IActivatedEventArgs
	{
		ValueSet ContinuationData { get; }
	}
}
