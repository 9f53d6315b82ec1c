// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;

namespace Windows.ApplicationModel.Resources.Core
{
	/// <summary>A resource with its value (the stand-in keeps one candidate per resource).</summary>
	public sealed class NamedResource
	{
		private readonly ResourceCandidate _candidate;

		internal NamedResource(Uri uri, string value)
		{
			Uri = uri;
			_candidate = new ResourceCandidate(value);
		}

		public Uri Uri { get; }
		public ResourceCandidate Resolve() => _candidate;
	}
}
