/*
 * Tombstone-related settings of a view model builder: the parent builder, property names to
 * ignore, dynamic property names to include, and settable actions for restoring and persisting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Threading;

namespace velneNex.Umbrella.Presentation.Light
{
	public interface ITombstoneAwareViewModelBuilder
	{
		/// <summary>
		/// Every member carries EditorBrowsable Never, which hides it from editor completion but
		/// not from callers.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		IViewModelBuilder ParentBuilder { get; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		IEnumerable<string> IgnoredProperties { get; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		IEnumerable<string> IncludedDynamicProperties { get; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		Action RestoredAction { get; set; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		Action PersistingAction { get; set; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		void AddIgnoredProperties(string name);

		[EditorBrowsable(EditorBrowsableState.Never)]
		void AddDynamicProperty(string p);
	}
}
