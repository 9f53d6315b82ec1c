using System;

namespace velneNex.Umbrella
{
	/// <summary>
	/// Names the namespace of the code (such as generated serializers) that is allowed to write the
	/// non-public setters of the marked type.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false, AllowMultiple = true)]
	public sealed class InternalsWriteableFromAttribute : Attribute
	{
		public InternalsWriteableFromAttribute(string writerNamespace)
		{
			WriterNamespace = writerNamespace;
		}

		public string WriterNamespace { get; private set; }
	}
}
