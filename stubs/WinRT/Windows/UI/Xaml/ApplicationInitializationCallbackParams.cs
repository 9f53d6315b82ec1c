// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public sealed class ApplicationInitializationCallbackParams
	{
		internal ApplicationInitializationCallbackParams()
		{
		}
	}
}
