// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Notifications
{
	public enum BadgeTemplateType
	{
	}
}
