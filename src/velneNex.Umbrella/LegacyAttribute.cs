using System;

namespace velneNex.Umbrella
{
	/// <summary>
	/// Marks an API that is kept for compatibility, with the code of the rule that flags it.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
	public sealed class LegacyAttribute : Attribute
	{
		public LegacyAttribute(string code)
		{
			Code = code;
		}

		public string Code { get; private set; }
	}
}
