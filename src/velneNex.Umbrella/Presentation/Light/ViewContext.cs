namespace velneNex.Umbrella.Presentation.Light
{
	using System;

	/// <summary>
	/// View Context information.
	/// </summary>
	public class ViewContext
	{
		/// <summary>
		/// Instantiates a new instance of <see cref="ViewContext"/>.
		/// </summary>
		/// <param name="view">The View.</param>
		/// <param name="control">The control.</param>
		/// <param name="viewname">The view name.</param>
		/// <param name="isActive">A value indicating whether the view is active or not.</param>
		public ViewContext(IView view, object control, string viewname, bool isActive)
		{
			// Both references are weak, so the context does not keep the view or its control
			// alive.
			this.View = new WeakReference(view);
			this.Control = new WeakReference(control);
			this.ViewName = viewname;
			this.IsActive = isActive;
		}

		/// <summary>
		/// Gets the view.
		/// </summary>
		/// <value>The view.</value>
		public WeakReference View
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the control.
		/// </summary>
		/// <value>The control.</value>
		public WeakReference Control
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the name of the view.
		/// </summary>
		/// <value>The name of the view.</value>
		public string ViewName
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets a value indicating whether this view is active or not.
		/// </summary>
		/// <value>A value indicating whether this view is active or not.</value>
		public bool IsActive
		{
			get;
			private set;
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
		/// <returns><c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.</returns>
		public override bool Equals(object obj)
		{
			// Exact type match is required, so instances of a subclass are never equal to a
			// ViewContext.
			if (obj == null || this.GetType() != obj.GetType())
			{
				return false;
			}

			// Equality depends on ViewName alone, compared ordinally; View, Control and IsActive
			// are ignored.
			return string.CompareOrdinal(((ViewContext)obj).ViewName, this.ViewName) == 0;
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
		public override int GetHashCode()
		{
			// Throws when ViewName is null, even though Equals handles null names.
			return this.ViewName.GetHashCode();
		}
	}
}
