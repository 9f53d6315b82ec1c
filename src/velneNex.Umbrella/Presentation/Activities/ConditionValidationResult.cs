/*
 * Pairs a condition name with its validation state, with value equality over both.
 */
namespace velneNex.Umbrella.Presentation.Activities
{
    public class ConditionValidationResult
    {
        public ConditionValidationResult(string conditionName, ConditionValidationState state)
        {
            ConditionName = conditionName;
            State = state;
        }

        public string ConditionName { get; }
        public ConditionValidationState State { get; }

		public override bool Equals(object obj)
		{
			var other = obj as ConditionValidationResult;
			return other != null
				&& State == other.State
				&& ConditionName == other.ConditionName;
		}

		public override int GetHashCode()
		{
			// Combines the same two fields Equals compares; ConditionName must not be null here.
			return State.GetHashCode() ^ ConditionName.GetHashCode();
		}
	}
}
