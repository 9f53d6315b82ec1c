using System;

namespace ApplicationFramework.Presentation
{
	/// <summary>
	/// Attribute for the control information.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
	public sealed class SampleControlInfoAttribute : Attribute
	{
		private readonly string _controlName;

		private readonly string _category;

		private readonly Type _viewModelType;

		/// <summary>
		/// Information about the sample
		/// </summary>
		/// <param name="category">The category.</param>
		/// <param name="controlName">The name.</param>
		/// <param name="viewModelType">The view model type.</param>
		public SampleControlInfoAttribute(string category, string controlName, Type viewModelType)
		{
			// Values are stored as given, with no null checks, and are read-only afterwards.
			_controlName = controlName;
			_category = category;
			_viewModelType = viewModelType;
		}

		public string ControlName
		{
			get { return _controlName; }
		}

		public string Category
		{
			get { return _category; }
		}

		public Type ViewModelType
		{
			get { return _viewModelType; }
		}
	}
}
