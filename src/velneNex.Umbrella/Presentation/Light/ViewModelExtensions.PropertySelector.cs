using System;
using System.Linq.Expressions;

namespace velneNex.Umbrella.Presentation.Light
{
	public static partial class ViewModelExtensions
	{
		/// <summary>
		/// Gets the typed dynamic property named after the member that the selector reads, as in
		/// <c>IDynamicProperty&lt;int&gt; Count =&gt; this.GetProperty(() =&gt; this.Count);</c>. Only
		/// the member's name is taken from the expression: the selector is never run, so it may
		/// name the very property being read.
		/// </summary>
		public static IDynamicProperty<T> GetProperty<T>(this ViewModelBase model, Expression<Func<IDynamicProperty<T>>> property)
		{
			if (property == null)
			{
				throw new ArgumentNullException(nameof(property));
			}

			var member = property.Body as MemberExpression;
			if (member == null)
			{
				throw new ArgumentException("The selector must read a property or field, as in () => this.Name.", nameof(property));
			}

			return model.GetProperty<T>(member.Member.Name);
		}
	}
}
