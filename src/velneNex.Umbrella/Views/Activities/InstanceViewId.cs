using System;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Views.Services.ViewPresenters;

namespace velneNex.Umbrella.Views.Activities
{
	internal class InstanceViewId : IViewId, IComparable<IViewId>
	{
		private readonly Guid _instanceId;
		private readonly ViewActivityInfos _activity;
		private readonly DateTimeOffset _activationTime;

		public InstanceViewId(Guid instanceId, ViewActivityInfos activity, DateTimeOffset activationTime)
		{
			_instanceId = instanceId;
			_activity = activity;
			_activationTime = activationTime;
		}

		public DateTimeOffset? LastRequestedTime { get; set; }

		public string Value => "{0}\\{1}-{2}@{3:s} ({4})".InvariantCultureFormat(_activity.Group.Name, _activity.Depth, _activity.Activity.Name, _activationTime, _instanceId);

		public int CompareTo(IViewId other)
		{
			// An id of any other type compares as equal.
			if (other is InstanceViewId == false)
			{
				return 0;
			}

			var otherInstanceId = (InstanceViewId)other;
			
			// If same navigation array, we want to display the last navigation item,
			// that is the one with the greater depth.
			if (_activity.Group.Name.Equals(otherInstanceId._activity.Group.Name, StringComparison.OrdinalIgnoreCase))
			{
				var depthComparison = _activity.Depth.CompareTo(otherInstanceId._activity.Depth);
				if (depthComparison != 0)
				{
					return depthComparison;
				}
			}

			// Otherwise, we try to display the last navigated view (so the one with the most recently requested time).
			var a = LastRequestedTime ?? _activationTime;
			var b = otherInstanceId.LastRequestedTime ?? otherInstanceId._activationTime;
			return a.CompareTo(b);
		}

		public override string ToString() => Value;
	}
}
