using System.Runtime.CompilerServices;

namespace velneNex.Umbrella.Presentation.Light
{
	/// <summary>
	/// Shorthand for derived view models: a property body reads <c>GetProperty&lt;T&gt;()</c>, the
	/// property name defaulting to the calling member.
	/// </summary>
	public partial class ViewModelBase
	{
		/// <summary>
		/// Gets the typed dynamic property named after the calling member (the same instance as
		/// <see cref="ViewModelExtensions.GetProperty{T}(ViewModelBase, string)"/> gives).
		/// </summary>
		protected IDynamicProperty<T> GetProperty<T>([CallerMemberName] string propertyName = null)
		{
			return ViewModelExtensions.GetProperty<T>(this, propertyName);
		}
	}
}
