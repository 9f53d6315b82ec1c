/*
 * Tracks one layout entry: a main activity instance, the extra activities that may be shown with
 * it, and a history stack of primary instances kept in depth order. Update records what is visible
 * and moves or trims the stack, and the FindPrevious overloads read that state to choose what to
 * return to. UpdateInstances drops removed instances from the cache and can swap in an equivalent
 * new instance; GetAdditionals fills cache gaps from Main's group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using velneNex.Umbrella.Comparison;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Activities;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;

namespace velneNex.Umbrella.Views.Activities.Layouting
{
    internal class LayoutStackItem 
    {
        /// <summary>
        /// Activities allowed as companions of Main; only these get new instances registered by
        /// UpdateInstances.
        /// </summary>
        private readonly IViewActivity[] _additionals;
        private readonly List<ViewActivityInstance> _stack = new List<ViewActivityInstance>();
        /// <summary>
        /// Cache of activity to instance, seeded with Main and filled lazily by GetAdditionals.
        /// </summary>
        private readonly IDictionary<IViewActivity, ViewActivityInstance> _instances = new Dictionary<IViewActivity, ViewActivityInstance>();

        private ViewActivityInstance[] _visibles = new ViewActivityInstance[0];

        public LayoutStackItem(ViewActivityInstance main, IEnumerable<IViewActivity> additionals)
        {
            _additionals = additionals.ToArray();
            Main = main;
            _instances[main.Activity] = main;
        }

        public ViewActivityInstance Main { get; }

        public IEnumerable<ViewActivityInstance> ActiveOrActivable => _stack.Concat(_visibles).Distinct();

        /// <summary>
        /// The topmost stack entry that is not visible now.
        /// </summary>
        public ViewActivityInstance FindPrevious() 
            => _stack.Except(_visibles).LastOrDefault();

        /// <summary>
        /// Looks at this item's visible instances first, then its stack, and returns the first one
        /// not visible in current.
        /// </summary>
        public ViewActivityInstance FindPrevious(LayoutStackItem current) 
            => _visibles.Concat(_stack).Except(current._visibles).FirstOrDefault();

        public ViewActivityInstance Find(Guid id) 
            => _instances.Values.Concat(Main).FirstOrDefault(i => i.Id == id);

        public bool? UpdateInstances(ViewActivityInstance mainInstance, ViewActivityInstance[] removedInstances, bool shouldReplaceEquivalentInstances)
        {
            // Returns null, not false, when Main itself was removed.
            if (removedInstances.Contains(Main))
            {
                return null;
            }

            // With replacement on, an entry equivalent to mainInstance but not the same object is
            // also dropped, so at most one equivalent survives.
            var count = mainInstance != null && shouldReplaceEquivalentInstances
                ? _instances.Remove(kvp => kvp.Value == null || removedInstances.Contains(kvp.Value) ||
                                           (!ReferenceEquals(kvp.Value, mainInstance) &&
                                            kvp.Value.IsEquivalentTo(mainInstance)))
                : _instances.Remove(kvp => kvp.Value == null || removedInstances.Contains(kvp.Value));

            if (mainInstance != null && shouldReplaceEquivalentInstances)
            {
                // Any removal, even of a null entry, triggers the stack swap.
                if (count > 0)
                {
                    _stack.Replace(a => a.IsEquivalentTo(mainInstance), mainInstance);
                }

                if (_additionals.Contains(mainInstance.Activity))
                {
                    _instances[mainInstance.Activity] = mainInstance;
                }
            }

            return count > 0;
        }

        public ViewActivityInstance[] GetAdditionals(ViewActivityInstance main)
        {
            if(!_instances.Values.Contains(main))
            {
                this.Log().Error("Impossible to retrieve additional ViewActivityInstances when the requested main ViewActivityInstance is not part of the LayoutStackItem.");
                return new ViewActivityInstance[0];
            }

            // Checks each additional and Main's activity, skipping the requested one.
            foreach (var additional in _additionals.Concat(Main.Activity).Except(new IViewActivity[] {main.Activity}))
            {
                var instance = _instances.GetValueOrDefault<IViewActivity, ViewActivityInstance>(additional);
                if (instance == null)
                {
                    instance = Main.Group.FindInstance(additional);
                    if (instance != null)
                    {
                        _instances[additional] = instance;
                    }
                }
            }

            // Returns every cached instance except main, including ones cached by earlier calls.
            return _instances.Values.Trim().Except(new[] { main }).ToArray();
        }

        public void Update(ViewActivityInstance primaryActivity, ViewActivityInstance[] visibleActivities)
        {
            _visibles = visibleActivities;

            // A known primary truncates the history after it: for stack [A, B, C], Update(B)
            // leaves [A, B].
            var i = _stack.IndexOf(primaryActivity);
            if (i >= 0)
            {
                _stack.RemoveAllAt(i + 1);
            }
            else
            {
                // A new primary is appended, then the stack is re-sorted by depth.
                _stack.Add(primaryActivity);
                _stack.Sort(_activityDepthComparer);
            }
        }

        static readonly IComparer<ViewActivityInstance> _activityDepthComparer = FuncComparer<ViewActivityInstance>.Create(activity => activity.Depth);
    }
}
