using System;
using System.Collections.Generic;
using System.Linq;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Patterns;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;

namespace velneNex.Umbrella.Views.Activities
{
  /// <summary>
  /// Represents a thread safe list of view activity instances. 
  /// </summary>
  class InstanceCollection
  {
    /// <summary>
    /// Contains the list of managed instances. 
    /// </summary>
    /// <remarks>
    /// Usage of List<T> is justified
    /// by the fact that all read/write operations are
    /// protected by a lock. 
    /// Removal operations sets activity instances to null instead of 
    /// physically removing them from the list, thus preserving indexes, 
    /// which are directly correlated to presentation stack items' indices.
    /// </remarks>
    private readonly List<ViewActivityInstance> _instances = new List<ViewActivityInstance>();

    /// <summary>
    /// Used to trigger the creation of activity instances.
    /// </summary>
    private readonly Func<InstanceActivationMode, ViewActivityInstance> _factory;

    /// <summary>
    /// Ctor.
    /// </summary>
    /// <param name="factory">Used to trigger the creation of activity instances.</param>
    public InstanceCollection(Func<InstanceActivationMode, ViewActivityInstance> factory)
    {
      _factory = factory; 
    }

    /// <summary>
    /// Returns a copy of the list of managed instances. 
    /// </summary>
    /// <param name="activationMode">Optional activation mode. 
    /// If specified and if no existing activity qualify for the specified activation mode, will instantiate a new one.</param>
    public IEnumerable<ViewActivityInstance> Items(InstanceActivationMode? activationMode = null)
    {
      // Items are fetched one by one to lessen locking time.
      for (var index = 0; index <= _instances.Count;)
      {
        // The outer loop reads _instances.Count without the lock, so the bound may be stale; each
        // step re-checks it while holding the lock.
        ViewActivityInstance item;

        // The lock is taken once per item and released before yield, so callers never hold it
        // while iterating and the list can change between items.
        lock (_instances)
        {
          while ((item = _instances.ElementAtOrDefault(index++)) == null && index <= _instances.Count); // we skip nulls (=> removed activities)

          // A null item here means the scan reached the end with no live entries left, so creation
          // is tied to hitting the end rather than to any mode match.
          if (activationMode != null && item == null)
          {
            // The factory runs under the lock, so it must not call back into this collection from
            // another thread or it will deadlock.
            item = _factory.Invoke(activationMode.Value);
            // Appended at the end so existing indexes, which track presentation stack positions,
            // stay unchanged.
            _instances.Add(item); // we create a new instance for specific activation modes and if no existing instances are matched
          }
        }

        if (item != null)
        {
          yield return item;
        }
      }
    }

		/// <summary>
		/// Returns the single currently active view activity instance.
		/// </summary>
    /// <param name="activationMode">Optional activation mode. 
    /// If specified and if no existing activity qualify for the specified activation mode, will instantiate a new one.</param>
		public ViewActivityInstance FindMostRecent(InstanceActivationMode? activationMode = null)
		{
			lock (_instances)
			{
				// Ordering by ViewId, not by list position, makes restored entries inserted at
				// index 0 still rank by navigation history.
				var instance = _instances
          .Trim() // First, we get rid of null entries to get a full instance stack 
          .OrderBy(i => i.ViewId) // sort them by ViewId, which incrementally match the navigation history, 
          .LastOrDefault(); // and get the last one, which is the most recent.

			  if (activationMode != null && instance == null) // either if no existing qualify for the specified activation mode 
				{
			    instance = _factory.Invoke(activationMode.Value); // we instantiate a new one 
			    _instances.Add(instance); //and add it.
				}

			  return instance;
			}
		}

		/// <summary>
    /// Removes the specified instances from the list. 
    /// The instance itself is not removed from the list, but set to null instead, 
    /// thus preserving indexes of other items.
		/// </summary>
		/// <param name="instances">Instances to remove.</param>
		public IEnumerable<ViewActivityInstance> Remove(IEnumerable<IViewActivityInstance> instances)
    {
      var removed = new List<ViewActivityInstance>();
      lock (_instances)
      {
        foreach (var instance in instances)
        {
          // IndexOf finds only the first match, so a duplicate in the input nulls one entry per
          // occurrence; entries not found are skipped silently.
          var index = _instances.IndexOf(instance);
          if (index >=0)
          {
            removed.Add(_instances[index]);
            _instances[index] = null; // nullify entries instead of removing them to preserve indexes
          }
        }
      }

      return removed;
    }

    /// <summary>
    /// Restores previously removed instances to the beginning of the instances collection.
    /// </summary>
    /// <param name="instances">The instances to restore. The order of the instances is preserved.</param>
    public void Restore(IEnumerable<ViewActivityInstance> instances)
    {
      lock (_instances)
      {
        // Inserting at the front shifts every existing index by the count inserted.
        _instances.InsertRange(0, instances);
      }
    }

    /// <summary>
    /// Clears the collection.
    /// </summary>
    /// <returns>The removed instances.</returns>
    public IEnumerable<ViewActivityInstance> Clear()
    {
      ViewActivityInstance[] instances;
      lock (_instances)
      {
        // The snapshot keeps null gap entries, so callers may receive nulls.
        instances = _instances.ToArray();
        _instances.Clear();
      }

      return instances;
    }
  }
}
