using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Navigation;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.WinRT.Utilities.Presentation.Navigation
{
	/// <summary>
	/// Represents an history of visited pages within a navigation frame.
	/// </summary>
	/// <remarks>
	/// Note that this component will also work to maintain a history list even if the pages are not registered
	/// for tombstoning state.
	/// </remarks>
	public class NavigationHistory
	{
		private List<NavigationRequest> _navigationStack;
		private List<NavigationRequest> _pendingRequests;

		/// <summary>
		/// Creates an instance of the <see cref="NavigationHistory"/> type.
		/// </summary>
		/// <param name="frame">The navigation frame to track.</param>
		public NavigationHistory(Frame frame)
		{
			this._pendingRequests = new List<NavigationRequest>();

			frame.Navigating += Frame_Navigating;
			this._navigationStack = new List<NavigationRequest>();
		}


		/// <summary>
		/// Removes the previous request from the navigation stack.
		/// </summary>
		public void RemovePrevious()
		{
			// The current entry stays last and the one just below it is removed. At least two
			// entries are needed, or RemoveAt throws.
			this._navigationStack.RemoveAt(this._navigationStack.Count - 2);
		}


		/// <summary>
		/// Adds a pending request prior to always be used.
		/// </summary>
		public void AddPendingRequest(NavigationRequest request)
		{
			this._pendingRequests.Add(request);
		}

		/// <summary>
		/// Gets or sets a value indicating if the next navigation event should be ignored when updating the <see cref="Items"/> collection.
		/// </summary>
		public bool IgnoreNext { get; set; }


		/// <summary>
		/// Gets the last or current navigation request in the track.
		/// </summary>
		public NavigationRequest Current
		{
			get { return this._navigationStack.Count > 0 ? this._navigationStack.Last() : null; }
		}

		/// <summary>
		/// Ges the previous navigation request in the track.
		/// </summary>
		public NavigationRequest Previous
		{
			get { return this._navigationStack.Count >= 2 ? this._navigationStack[this._navigationStack.Count - 2] : null; }
		}


		/// <summary>
		/// Gets a boolean indicating if the history contains a previous request.
		/// </summary>
		/// <remarks>
		/// This is equivalent to <c>this.Previous != null</c>.
		/// </remarks>
		public bool HasPrevious
		{
			get { return this.Previous != null; }
		}

		/// <summary>
		/// Gets the whole list of navigation request that was tracked in this history.
		/// </summary>
		public ReadOnlyCollection<NavigationRequest> Items
		{
			get { return new ReadOnlyCollection<NavigationRequest>(this._navigationStack); }
		}

		/// <summary>
		/// Every navigation of the tracked frame updates the stack here, except one navigation
		/// skipped after IgnoreNext is set.
		/// </summary>
		void Frame_Navigating(object sender, NavigatingCancelEventArgs e)
		{
			if (this.IgnoreNext)
			{
				// The flag is reset at once, so it skips exactly one navigation.
				this.IgnoreNext = false;
				return;
			}

			switch (e.NavigationMode)
			{
				case NavigationMode.Back:
					if (this._navigationStack.None())
					{
						// A back navigation on an empty stack means the history was not restored,
						// for example after tombstoning.
						throw new InvalidOperationException("Cannot navigate back with an empty stack. You may need to register the service for tombstoning support.");
					}
					this._navigationStack.RemoveAt(this._navigationStack.Count - 1);
					break;

				case NavigationMode.New:
				case NavigationMode.Forward:
					var targetedUri = new Uri("page://" + e.SourcePageType.FullName);
					// Navigating again to the page already on top adds no duplicate entry.
					if (this._navigationStack.Count == 0 || this._navigationStack.Last().AsUri() != targetedUri)
					{
						// With an empty stack the first pending request is used. Otherwise the
						// first pending request that differs from the current one (ignoring
						// fragments) is used, and it is consumed.
						var preparedRequest = this._navigationStack.Count == 0
							? this._pendingRequests.FirstOrDefault()
							: this._pendingRequests.FirstOrDefault(r => r.CompareWithoutFragment(this._navigationStack.Last()) != 0);
						if (preparedRequest == null)
						{
							// With no prepared request, the page type's full name is used as a
							// relative URI, for example "/App.Views.MainPage".
							this._navigationStack.Add(NavigationRequest.FromUri("/" + e.SourcePageType.FullName));
						}
						else
						{
							this._pendingRequests.Remove(preparedRequest);
							this._navigationStack.Add(preparedRequest);
						}
					}
					break;
			}

		}


		/// <summary>
		/// Saves the navigation state to a memento that can be re-applied.
		/// </summary>
		public object SaveState()
		{
			// Only the URIs of the entries are saved; the entity is kept for the first entry
			// alone.
			return new global::velneNex.Umbrella.Presentation.Navigation.Tuple<XElement, object>
			{
				T = new XElement("navigationHistory",
					from request in this._navigationStack
					select new XElement("navigationRequest", request.AsUri())),
				U = this._navigationStack.FirstOrDefault().SelectOrDefault(nr => nr.GetEntity()),
			};
		}

		/// <summary>
		/// Restores a navigation state previously saved.
		/// </summary>
		/// <param name="state">The state to restore.</param>
		public void LoadState(object state)
		{
			var memento = state as global::velneNex.Umbrella.Presentation.Navigation.Tuple<XElement, object>;

			if (memento != null)
			{
				this._navigationStack.Clear();
				(from el in memento.T.Elements("navigationRequest")
				let req = NavigationRequest.FromUri(new Uri(el.Value, UriKind.Relative))
				select req)
				.ForEach(req =>
				{
					this._navigationStack.Add(req);
				});
				memento.U.Maybe(entity =>
				{
					// The saved entity is applied to the first entry. If the memento has an entity
					// but no requests, First throws.
					this._navigationStack.First().SetEntity(entity);
				});
			}
		}
	}
}
