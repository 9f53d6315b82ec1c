// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Input
{
	public enum InputScopeNameValue
	{
		Default = 0,
		Url = 1,
		EmailSmtpAddress = 5,
		Number = 29,
		Password = 31,
		Search = 50,
		Text = 57,
	}
}
