/*
 * Carries an instance validity fixed at construction, plus linked activities and invalid instances
 * that callers set afterwards and that stay null if never set.
 */
using System.Collections.Generic;

namespace velneNex.Umbrella.Presentation.Activities.ViewActivities
{
    public class InstanceValidationResult
    {
        public InstanceValidationResult(InstanceValidity validity)
        {
            Validity = validity;
        }

        public InstanceValidity Validity { get; }
        public IEnumerable<IViewActivity> LinkedActivities { get; set; }
        public IEnumerable<IViewActivityInstance> InvalidInstances { get; set; }
    }
}
