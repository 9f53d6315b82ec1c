// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Input
{
	public enum InputScopeNameValue
	{
		Default = 0,
		Url = 1,
		EmailSmtpAddress = 5,
		PersonalFullName = 7,
		CurrencyAmountAndSymbol = 20,
		CurrencyAmount = 21,
		DateMonthNumber = 23,
		DateDayNumber = 24,
		DateYear = 25,
		Digits = 28,
		Number = 29,
		Password = 31,
		TelephoneNumber = 32,
		TelephoneCountryCode = 33,
		TelephoneAreaCode = 34,
		TelephoneLocalNumber = 35,
		TimeHour = 37,
		TimeMinutesOrSeconds = 38,
		NumberFullWidth = 39,
		AlphanumericHalfWidth = 40,
		AlphanumericFullWidth = 41,
		Hiragana = 44,
		KatakanaHalfWidth = 45,
		KatakanaFullWidth = 46,
		Hanja = 47,
		HangulHalfWidth = 48,
		HangulFullWidth = 49,
		Search = 50,
		Formula = 51,
		SearchIncremental = 52,
		ChineseHalfWidth = 53,
		ChineseFullWidth = 54,
		NativeScript = 55,
		Text = 57,
		Chat = 58,
		NameOrPhoneNumber = 59,
		EmailNameOrAddress = 60,
		Maps = 62,
		NumericPassword = 63,
	}
}
