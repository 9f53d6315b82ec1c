using System.Collections.ObjectModel;

namespace velneNex.Umbrella.Views.Transitions
{
	/// <summary>
	/// Collection of transition objects.
	/// </summary>
	public class TransitionCollection : System.Collections.Generic.List<Transition> { }
}
