/*
 * Lets a ContentControl be hosted by a SemanticZoom as its zoomed-in or zoomed-out view by
 * implementing ISemanticZoomInformation. Every view-change hook and MakeVisible is an empty
 * virtual method, so any behaviour has to come from subclasses that override them. The zoom-state
 * properties only hold the values assigned to them. A shared CompositeDisposable gathers Rx
 * subscriptions and is disposed in the finalizer.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using System.Collections.Immutable;
using System.ComponentModel;

namespace velneNex.Umbrella.Views.Controls
{
    public class ZoomViewExBase : ContentControl, ISemanticZoomInformation, INotifyPropertyChanged
    {
        /// <summary>
        /// Only this property raises PropertyChanged. Its setter notifies even when the same
        /// instance is assigned again, because it makes no equality check.
        /// </summary>
        public virtual ListViewBase ListViewBaseToBeUsed
        {
            get { return _listViewBaseToBeUsed; }
            set
            {
                _listViewBaseToBeUsed = value;
                // The null check means nothing is raised, and nothing throws, when no handler is
                // attached.
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("ListViewBaseToBeUsed"));
            }
        }
        ListViewBase _listViewBaseToBeUsed;
        protected SemanticZoom _semanticZoomOwner;


        protected bool _isZoomedInView;
        protected bool _isActiveView;

        /// <summary>
        /// A subclass that does not override a hook does nothing when SemanticZoom calls it.
        /// </summary>
        public virtual void CompleteViewChange()
        {
        }

        public virtual void CompleteViewChangeFrom(SemanticZoomLocation source, SemanticZoomLocation destination)
        {
        }

        public virtual void CompleteViewChangeTo(SemanticZoomLocation source, SemanticZoomLocation destination)
        {
        }

        public virtual void InitializeViewChange()
        {
        }

        public virtual void MakeVisible(SemanticZoomLocation item)
        {
        }

        public virtual void StartViewChangeFrom(SemanticZoomLocation source, SemanticZoomLocation destination)
        {
        }

        public virtual void StartViewChangeTo(SemanticZoomLocation source, SemanticZoomLocation destination)
        {
        }

 
        /// <summary>
        /// IsActiveView, IsZoomedInView and SemanticZoomOwner store the value in their field and
        /// raise no PropertyChanged.
        /// </summary>
        public virtual bool IsActiveView
        {
            get
            {
                return _isActiveView;
            }

            set
            {
                _isActiveView = value;
            }
        }

        public virtual bool IsZoomedInView
        {
            get
            {
                return _isZoomedInView;
            }

            set
            {
                _isZoomedInView = value;
            }
        }

        public virtual SemanticZoom SemanticZoomOwner
        {
            get
            {
                return _semanticZoomOwner;
            }
            set
            {
                _semanticZoomOwner = value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region RX Subs

        /// <summary>
        /// All subscriptions that subclasses add to Subscriptions are disposed together here when
        /// the object is finalized.
        /// </summary>
        ~ZoomViewExBase()
        {
            Subscriptions.Dispose();
        }
        /// <summary>
        /// The 2 is only the initial capacity, so more than two subscriptions can be added.
        /// </summary>
        protected System.Reactive.Disposables.CompositeDisposable Subscriptions = new System.Reactive.Disposables.CompositeDisposable(2);
        #endregion
    }
}
