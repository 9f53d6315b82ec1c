/*
 * Plain data records for a killed activity: its kill time, activity name, and parameters held as
 * name, type, HasValue flag and text.
 */
using System;

namespace Solridex.Presentation.Tombstonning
{
	public class ZombieActivity
	{
		public DateTimeOffset KilledOn { get; set; }
		public string Activity { get; set; }
		public ZombieActivityParameter[] Parameters { get;set; }
	}
	public class ZombieActivityParameter
	{
		public string Name { get; set; }
		public string Type { get; set; }
		public bool HasValue { get; set; }
		public string Value { get; set; }
	}
}
