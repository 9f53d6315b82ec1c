/*
 * Fluent resolution of services into out variables, either directly or as lazy getters, optionally
 * by name.
 */
using System;
using CommonServiceLocator;

namespace velneNex.Umbrella.Presentation.Light
{
	public interface IServiceReferenceBuilder
	{
		IServiceReferenceBuilder Resolve<T>(out T fieldSetter, string name = null) where T : class;

		IServiceReferenceBuilder Resolve<T>(out Func<T> lazyFieldSetter, string name = null) where T : class;
	}
}
