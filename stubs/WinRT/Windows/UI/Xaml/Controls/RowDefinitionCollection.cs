// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.ObjectModel;

namespace Windows.UI.Xaml.Controls
{
	public sealed class RowDefinitionCollection : Collection<RowDefinition>
	{
	}
}
