using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;
using System.Reactive;
using velneNex.Umbrella.Presentation.Light;

namespace ApplicationFramework.Presentation
{
	#region Samples Documentation
	/// <sample>
	/// <para>
	/// A presentation entity with specific statement regarding the parentship.
	/// </para>
	/// </sample>
	#endregion
	public class SelfAwareParentedItem<TItem, TParent> : ParentedItem<TItem, TParent>
	{
		/// <summary>
		/// isSelf is fixed at construction, like the item and parent passed to the base.
		/// </summary>
		public SelfAwareParentedItem(TItem item, TParent parent, bool isSelf)
			: base(item, parent)
		{
			IsSelf = isSelf;
		}

		/// <summary>
		/// Read-only; a different self status needs a new instance.
		/// </summary>
		public bool IsSelf { get; }
	}
}
