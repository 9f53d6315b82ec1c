/*
 * Extension methods that let a ViewModelBase declare commands and properties and look up dynamic
 * properties by name. Every Declare overload forwards to vm.Build with a property-builder callback
 * that attaches either a command builder or a value factory. GetProperty registers a name with the
 * model's DynamicProperties, which must already be set. The typed GetProperty wraps that result in
 * a DynamicProperty<T> held in the model's VolatileStore.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.Contracts;
using CommonServiceLocator;
using velneNex.Umbrella.Client;
using velneNex.Umbrella.Client.Commands;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;

namespace velneNex.Umbrella.Presentation.Light
{
	public static partial class ViewModelExtensions
	{
		[Legacy("NV0039")]
		public static void DeclareCommand<TParam, TResult>(this ViewModelBase vm, string name, Func<IAsyncCommandBuilder2<TParam, TResult>, IAsyncCommandBuilder2<TParam, TResult>> build)
		{
			// The name is attached as given; build receives an IAsyncCommandBuilder2 and returns
			// the configured builder that AttachCommand uses.
			vm.Build(vmb => vmb.Properties(pb => pb.AttachCommand(name, build)));
		}

		[Legacy("NV0039")]
		public static void DeclareCommand<TResult>(this ViewModelBase vm, string name, Func<IAsyncCommandBuilder2<object, TResult>, IAsyncCommandBuilder2<object, TResult>> build)
		{
			// Same as the two-type overload, but the command parameter is fixed to object.
			vm.Build(vmb => vmb.Properties(pb => pb.AttachCommand(name, build)));
		}

		[Legacy("NV0039")]
		public static void DeclareCommand(this ViewModelBase vm, string name, Func<IAsyncCommandBuilder2<object, System.Reactive.Unit>, IAsyncCommandBuilder2<object, System.Reactive.Unit>> build)
		{
			// For commands with no meaningful result, the result type is System.Reactive.Unit.
			vm.Build(vmb => vmb.Properties(pb => pb.AttachCommand(name, build)));
		}

		#region property

		[Legacy("NV0039")]
		public static void DeclareCommand(this ViewModelBase vm, Func<IDynamicProperty> property, Func<IAsyncCommandBuilder2<object, System.Reactive.Unit>, IAsyncCommandBuilder2<object, System.Reactive.Unit>> build)
		{
			// property() runs inside the Build callback, so it is resolved only when that callback
			// executes, and only its Name is used for the attachment.
			vm.Build(vmb => vmb.Properties(pb => pb.AttachCommand(property().Name, build)));
		}

		[Legacy("NV0039")]
		public static void DeclareCommand<TParam, TResult>(this ViewModelBase vm, Func<IDynamicProperty> property, Func<IAsyncCommandBuilder2<TParam, TResult>, IAsyncCommandBuilder2<TParam, TResult>> build)
		{
			vm.Build(vmb => vmb.Properties(pb => pb.AttachCommand(property().Name, build)));
		}

		[Legacy("NV0039")]
		public static void DeclareCommand<TResult>(this ViewModelBase vm, Func<IDynamicProperty> property, Func<IAsyncCommandBuilder2<object, TResult>, IAsyncCommandBuilder2<object, TResult>> build)
		{
			vm.Build(vmb => vmb.Properties(pb => pb.AttachCommand(property().Name, build)));
		}

		#endregion

		public static IDynamicProperty GetProperty(this ViewModelBase model, [System.Runtime.CompilerServices.CallerMemberName] string name = null)
		{
			// With CallerMemberName, a call from the getter of a property named Title yields
			// "Title". An explicitly passed null or empty name fails this validation.
			name.Validation().NotNullOrEmpty("name");

			// DynamicProperties stays null until the model is wired up, so calling GetProperty
			// earlier throws instead of registering.
			if (((IViewModelExtensionSource)model).DynamicProperties == null)
			{
				throw new InvalidOperationException("DynamicProperties not available yet.  Ensure you're setting the ServiceLocator.");
			}

			return ((IViewModelExtensionSource)model).DynamicProperties.Register(name);
		}

		public static IDynamicProperty<T> GetProperty<T>(this ViewModelBase model, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
		{
			// The wrapper is stored under the key "TypedProperty_" plus the name, for example
			// "TypedProperty_Title". The cast means a stored wrapper created with a different T
			// for the same name would throw.
			return (IDynamicProperty<T>)((IViewModelExtensionSource)model)
				.VolatileStore
				.FindOrCreate(
					"TypedProperty_" + propertyName,
					() => new DynamicProperty<T>(model, model.GetProperty(propertyName)));
		}

		#region model

		[Legacy("NV0039")]
		public static void DeclareProperty<T>(this ViewModelBase model, string propertyName, Func<T> factory)
		{
			model.Build(vmb => vmb.Properties(pb => pb.Attach(propertyName, factory)));
		}

		[Legacy("NV0039")]
		public static void DeclareProperty<T>(this ViewModelBase model, string propertyName, Func<IAsyncValue<T>> factory)
		{
			model.Build(vmb => vmb.Properties(pb => pb.Attach(propertyName, factory)));
		}

		[Legacy("NV0039")]
		public static void DeclareProperty<T>(this ViewModelBase model, string propertyName, Func<IObservable<T>> factory)
		{
			model.Build(vmb => vmb.Properties(pb => pb.Attach(propertyName, factory)));
		}
		#endregion

		#region property

		[Legacy("NV0039")]
		public static void DeclareProperty<T>(this ViewModelBase model, Func<IDynamicProperty> property)
		{
			// T cannot be inferred from the arguments, so the caller supplies it explicitly, and
			// the initial value is default(T): null for reference types, 0 for int.
			model.Build(vmb => vmb.Properties(pb => pb.Attach(property(), () => default(T))));
		}

		[Legacy("NV0039")]
		public static void DeclareProperty<T>(this ViewModelBase vm, Func<IDynamicProperty<T>> property)
		{
			// Attach takes the untyped IDynamicProperty; T only decides the default(T) initial
			// value.
			vm.Build(vmb => vmb.Properties(pb => pb.Attach(property(), () => default(T))));
		}
		#endregion

		#region property, factory

		[Legacy("NV0039")]
		public static void DeclareProperty<T>(this ViewModelBase vm, Func<IDynamicProperty> property, Func<T> factory)
		{
			// The factory supplies the initial value in place of default(T).
			vm.Build(vmb => vmb.Properties(pb => pb.Attach(property(), factory)));
		}

		[Legacy("NV0039")]
		public static void DeclareProperty<T>(this ViewModelBase vm, Func<IDynamicProperty> property, Func<IAsyncValue<T>> factory)
		{
			// Here the factory yields an IAsyncValue<T> rather than a plain value.
			vm.Build(vmb => vmb.Properties(pb => pb.Attach(property(), factory)));
		}

		[Legacy("NV0039")]
		public static void DeclareProperty<T>(this ViewModelBase vm, Func<IDynamicProperty> property, Func<IObservable<T>> factory)
		{
			// Here the factory yields an IObservable<T>, so the value is taken from that source
			// rather than set once.
			vm.Build(vmb => vmb.Properties(pb => pb.Attach(property(), factory)));
		}
		#endregion
	}
}
