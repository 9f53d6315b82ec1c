/*
 * Tracks the running instances of the view activities that belong to one group and decides which
 * instance answers each launch request. Instances are kept in one collection per activity name,
 * created on first use, and launches go through an async lock so only one validation loop runs at
 * a time. Each candidate instance is started and then checked by the group against all its
 * instances; the first accepted one is marked active. Stopping, completing, aborting or destroying
 * ends the shared completion and hands the removed instances to the activities manager for
 * destruction.
 */
using velneNex.Umbrella.Activities.ViewActivities;
using pva=velneNex.Umbrella.Presentation.Activities;
using pval=velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Equality;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Activities.Layouting;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Threading;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Views.Activities
{
	internal class ViewActivitiesGroupInstance : pval.IViewActivitiesGroupInstance
	{
		/// <summary>
		/// Serializes TryLaunch, so two launches never start, validate or remove instances at the
		/// same time.
		/// </summary>
		private readonly Threading.AsyncLock _launchGate = new Threading.AsyncLock();
		private readonly pva.Completion _completion;
		private readonly ViewActivitiesController _parentController;
		private readonly pva.IActivityLauncher _launcher;
		private readonly IViewModelFactory _factory;
		private readonly IScheduler _backgroundScheduler;

		/// <summary>
		/// Keys ignore case, so "Home" and "home" share one collection; _activityComparer uses the
		/// same rule.
		/// </summary>
		private readonly ConcurrentDictionary<string, InstanceCollection> _instanceCollections = new ConcurrentDictionary<string, InstanceCollection>( StringComparer.OrdinalIgnoreCase );
		/// <summary>
		/// Holds the instances that were started and not yet paused or stopped, each with a token
		/// that is disposed when it leaves. Stop ends the whole group when this map becomes empty.
		/// </summary>
		private readonly Dictionary<ViewActivityInstance, IDisposable> _activeInstances = new Dictionary<ViewActivityInstance, IDisposable>();

		public ViewActivitiesGroupInstance( ViewActivitiesController parentController, pval.IViewActivitiesGroup group, pva.IActivityLauncher launcher, IViewModelFactory factory, IScheduler backgroundScheduler )
		{
			Id = Guid.NewGuid();
			Group = group;
			_parentController = parentController;
			_launcher = launcher;
			_factory = factory;
			_backgroundScheduler = backgroundScheduler;

			_completion = new pva.Completion( _backgroundScheduler );
		}

		internal bool HasBeenVisible { get; set; }
		/// <summary>
		/// True only once the group was shown and no instance is still active.
		/// </summary>
		internal bool IsDestroyable => HasBeenVisible && _activeInstances.None();


		public Guid Id { get; }
		public pval.IViewActivitiesGroup Group { get; }
		public pva.ICompletion Completion => _completion;

		async Task<ViewModelBase> pval.IViewActivitiesGroupInstance.GetOrCreateViewModel( CancellationToken ct, pval.IViewActivity linkedActivity, IEnumerable<KeyValuePair<string, object>> parameters )
		{
			// Several instances per group give no single view model to return, so this lookup
			// refuses such activities.
			if ( linkedActivity.Multiplicity == pval.ActivityMultiplicity.MultipleInstancesPerGroup )
			{
				throw new InvalidOperationException( string.Format( "Cannot get the ViewModel of the activity ('{0}') because multiple instances per group of this activities are allowed.", linkedActivity.Name ) );
			}

			// First throws if the collection yields no item in All mode.
			var instance = GetOrCreateCollection( linkedActivity.Name )
								.Items( pval.InstanceActivationMode.All )
								.First();

			return await instance.GetViewModel( ct, parameters );
		}

		/// <summary>
		/// After the group has finished, this returns null instead of an instance that is being
		/// torn down.
		/// </summary>
		public ViewActivityInstance FindInstance( pval.IViewActivity activity ) => Completion.IsFinished
																		   ? null
																		   : GetOrCreateCollection( activity.Name ).FindMostRecent( pval.InstanceActivationMode.Instantiate );

		public async Task<ActivityLaunchResult> TryLaunch( CancellationToken ct, pval.ViewActivityInfos infos, pval.ViewActivityRequest request )
		{
			// Checked again inside the lock, because the group may finish while this call waits
			// for the gate. A finished group still empties its collections and reports their
			// instances as removed.
			if ( _completion.IsFinished )
			{
				return new ActivityLaunchResult( null, null, RemoveAllInstances() );
			}

			using ( await _launchGate.LockAsync( ct ).ConfigureAwait( true ) )
			{
				if ( _completion.IsFinished )
				{
					return new ActivityLaunchResult( null, null, RemoveAllInstances() );
				}

				var collection = GetOrCreateCollection( infos.Activity.Name );

				var removedInstances = new List<ViewActivityInstance>();

				try
				{
					// Existing instances are tried in the order the collection yields them, and
					// the loop ends at the first one the group accepts.
					foreach ( var instance in collection.Items( pval.InstanceActivationMode.Existing ) )
					{
						ViewActivityStartingResult result = await instance.TryStart( ct, request.Parameters );

						if ( result == ViewActivityStartingResult.Aborted )
						{
							return ActivityLaunchResult.Aborted;
						}

						// The group sees every instance of every activity, the candidate included.
						var validation = await Group.ValidateInstance( ct, request, instance, result.ToLaunchMode(), _instanceCollections.Values.SelectMany( col => col.Items() ) );

						// A newly created instance is accepted even when the group calls it
						// invalid; only an error is logged.
						if ( validation.Validity == pval.InstanceValidity.Valid || result == ViewActivityStartingResult.Created )
						{
							if ( validation.Validity != pval.InstanceValidity.Valid )
							{
								this.Log().Error( "The group consider the instance as invalid, but it is a new one. Controller will continue with this instance." );
							}

							// Instances the group reports as invalid leave their collections and
							// are collected for the caller to destroy.
							removedInstances.AddRange( RemoveInstances( validation.InvalidInstances.Safe().Trim().ToArray() ) );

							// The other activities the group links to this launch are matched by
							// name ignoring case, deduplicated, stripped of the launched activity
							// and returned as outdated.
							var outdateActivities = validation.LinkedActivities
											.Safe()
											.Distinct( _activityComparer )
											.Except( new[] { infos.Activity }, _activityComparer )
											.ToArray();

							this.Started( instance );
							// Stamps the request time with the scheduler's clock.
							instance.ViewId.LastRequestedTime = _backgroundScheduler.Now;

							return new ActivityLaunchResult( instance, outdateActivities, removedInstances.ToArray() );
						}
						else if ( validation.Validity == pval.InstanceValidity.Invalid )
						{
							// Only single-instance activities drop the rejected instance; for
							// other activities it stays in its collection and the loop moves on.
							if ( infos.Activity.Multiplicity == pval.ActivityMultiplicity.SingleInstancePerGroup )
							{
								removedInstances.AddRange( RemoveInstances( instance ) );
							}
						}
						else if ( validation.Validity == pval.InstanceValidity.Abort )
						{
							return new ActivityLaunchResult( null, null, null );
						}
						else
						{
							throw new InvalidOperationException( "Unknown state" );
						}
					}

					throw new InvalidOperationException( "Invalid state (the new instance was not accpeted by the group ???)" );
				}
				catch
				{
					// On any failure, including the exception above, the instances removed during
					// this launch are put back into their collections, grouped by activity, before
					// the exception is rethrown.
					removedInstances.GroupBy( a => a.Activity )
									.ForEach( RestoreInstanceInLayout );
					throw;
				}
			}

		}

		private static readonly IEqualityComparer<pval.IViewActivity> _activityComparer =
			FuncEqualityComparer<pval.IViewActivity>.Create( a => a.Name, StringComparer.OrdinalIgnoreCase );

		private void RestoreInstanceInLayout( IGrouping<pval.IViewActivity, ViewActivityInstance> group )
		{
			// The key exists here, because RemoveInstances only takes instances out of collections
			// it found.
			_instanceCollections[group.Key.Name].Restore( group );
		}

		private InstanceCollection GetOrCreateCollection( string activityName )
		{
			// Registry lookups run when a name is first seen; the new collection gets a factory
			// that builds instances for that activity and layout in a requested mode.
			return _instanceCollections
						.GetOrAdd(	activityName, 
									name =>
									{
										var activity = _parentController.ActivityRegistry.GetActivity( name );
										var layout = _parentController.LayoutRegistry.GetLayoutView( name );

										return new InstanceCollection( mode => new ViewActivityInstance( _parentController, 
																										this, 
																										activity, 
																										layout, 
																										mode, 
																										_launcher, 
																										_factory, 
																										_backgroundScheduler ) );
									} );
		}

		private ViewActivityInstance[] RemoveAllInstances()
		{
			// Empties every collection and returns all the removed instances so they can be
			// destroyed.
			return _instanceCollections.Values
										.SelectMany( collection => collection.Clear() )
										.ToArray();
		}

		private ViewActivityInstance[] RemoveInstances( params pval.IViewActivityInstance[] toRemove )
		{
			// Grouping by activity looks each collection up once; an activity without a collection
			// adds nothing.
			return toRemove.GroupBy( instance => instance.Activity )
							.SelectMany( group => _instanceCollections.TryGetValue( group.Key.Name, out var collection )
												? collection.Remove( group )
												: Enumerable.Empty<ViewActivityInstance>() )
							.ToArray();
		}

		public void Started( ViewActivityInstance activity )
		{
			lock ( _activeInstances )
			{
				// The stored token is Disposable.Empty, so disposing it later in Pause or Stop
				// does nothing.
				_activeInstances.FindOrCreate( activity, () => Disposable.Empty );
			}
		}

		public void Pause( ViewActivityInstance activity )
		{
			lock ( _activeInstances )
			{
				// Pausing only leaves the active set; the instance stays in its collection and can
				// be started again.
				var pauseToken = _activeInstances.GetValueOrDefaultAndRemove( activity );
				pauseToken?.Dispose();
			}
		}

		public async Task Stop( CancellationToken ct, ViewActivityInstance activity, bool force = false )
		{
			if ( _completion.IsFinished )
			{
				return;
			}

			bool shouldRemove;
			lock ( _activeInstances )
			{
				_activeInstances.GetValueOrDefaultAndRemove( activity )?.Dispose();

				// Computed under the same lock as the removal. Example: with A and B active,
				// stopping A leaves B, so only A is destroyed; stopping B then empties the set,
				// which stops the completion and destroys every remaining instance.
				shouldRemove = _activeInstances.None();
			}

			if ( shouldRemove )
			{
				// The completion is stopped before the instances are removed and handed over.
				await _completion.Stop( ct, force ).ConfigureAwait( true );

				_parentController.ActivitiesManager.RequestDestroy( RemoveAllInstances() );
			}
			else
			{
				_parentController.ActivitiesManager.RequestDestroy( RemoveInstances( activity ) );
			}
		}


		public async Task Complete( CancellationToken ct, object returnValue = null )
		{
			if ( _completion.IsFinished )
			{
				return;
			}

			// The return value is passed on to the completion before all instances are destroyed.
			await _completion.Complete( ct, returnValue ).ConfigureAwait( true );

			_parentController.ActivitiesManager.RequestDestroy( RemoveAllInstances() );
		}

		/// <summary>
		/// A plain abort does not force the stop.
		/// </summary>
		public Task Abort( CancellationToken ct ) => Abort( ct, false );
		public async Task Abort( CancellationToken ct, bool force )
		{
			if ( _completion.IsFinished )
			{
				return;
			}

			await _completion.Stop( ct, force ).ConfigureAwait( true );

			_parentController.ActivitiesManager.RequestDestroy( RemoveAllInstances() );
		}

		public async Task Destroy( CancellationToken ct )
		{
			try
			{
				// Unlike the other exits, this does not check IsFinished and always forces the
				// stop; a failure is logged and swallowed so the instances are still handed over
				// for destruction.
				await _completion.Stop( ct, true ).ConfigureAwait( true );
			}
			catch ( Exception e )
			{
				this.Log().Error( "-- SILENT ERROR --\r\nFailed to abort group '{0}' which was removed from the view.", e );
			}

			_parentController.ActivitiesManager.RequestDestroy( RemoveAllInstances() );
		}

	}
}
