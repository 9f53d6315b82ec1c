// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Markup
{
	public class XamlParseException : Exception
	{
		public XamlParseException(string message)
			: base(message)
		{
		}

		public XamlParseException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
