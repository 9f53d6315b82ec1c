using System;
using System.Runtime.CompilerServices;

namespace velneNex.Umbrella.Presentation.Light
{
	/// <summary>
	/// Shorthands for derived view models: the property name defaults to the calling member, so a
	/// property body reads <c>get { return GetValue(() => x); } set { SetValue(value); }</c> or
	/// <c>GetProperty&lt;T&gt;()</c>.
	/// </summary>
	public partial class ViewModelBase
	{
		/// <summary>
		/// Sets the value of the calling property in the property store, raising PropertyChanged
		/// when it changes.
		/// </summary>
		protected void SetValue<T>(T value, [CallerMemberName] string propertyName = null)
		{
			SetValue(propertyName, value);
		}

		/// <summary>
		/// Gets the value of the calling property from the property store; the first read stores
		/// the factory's value.
		/// </summary>
		protected T GetValue<T>(Func<T> factory, [CallerMemberName] string propertyName = null)
		{
			return GetValue(propertyName, factory);
		}

		/// <summary>
		/// Gets the typed dynamic property named after the calling member (the same instance as
		/// <see cref="ViewModelExtensions.GetProperty{T}"/> gives).
		/// </summary>
		protected IDynamicProperty<T> GetProperty<T>([CallerMemberName] string propertyName = null)
		{
			return ViewModelExtensions.GetProperty<T>(this, propertyName);
		}
	}
}
