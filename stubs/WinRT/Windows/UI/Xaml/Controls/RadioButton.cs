// Part of the stand-in for the Windows Runtime.
using System;
using System.Linq;
using Windows.UI.Xaml.Controls.Primitives;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>A toggle button that unchecks the other radio buttons of its group (same GroupName, same parent).</summary>
	public class RadioButton : ToggleButton
	{
		public RadioButton()
		{
			Checked += (s, e) => UncheckOthers();
		}

		public static DependencyProperty GroupNameProperty { get; } = DependencyProperty.Register("GroupName", typeof(string), typeof(RadioButton), new PropertyMetadata(null));

		public string GroupName { get => (string)GetValue(GroupNameProperty); set => SetValue(GroupNameProperty, value); }

		protected override void OnToggle()
		{
			IsChecked = true;
		}

		private void UncheckOthers()
		{
			if (!(ParentElement is UIElement parent)) return;
			foreach (var other in parent.GetChildElements().OfType<RadioButton>())
			{
				if (other != this && other.GroupName == GroupName) other.IsChecked = false;
			}
		}
	}
}
