using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Behaviors
{
	public partial class BehaviorCollection
	{
		/// <summary>
		/// Leaves the element the collection is attached to: its handlers are removed and every
		/// behavior subscription is disposed, as on unload.
		/// </summary>
		internal void Detach()
		{
			var associatedObject = _associatedObject;
			if (associatedObject == null)
			{
				return;
			}

			associatedObject.Loaded -= OnAssociatedObjectLoaded;
			associatedObject.Unloaded -= OnAssociatedObjectUnloaded;

			OnAssociatedObjectUnloaded(null, null);
			_associatedObject = null;
		}
	}
}
