/*
 * Collects push-notification settings and queues build work. It holds two boolean observables and
 * a registrar, each stored by its own setter. Work for the build step is passed as actions to a
 * per-instance BuilderContext through AppendBuild, and Build then calls the context's
 * BuildDependencies. The extension methods wrap the setters and return the same builder so that
 * settings can be chained.
 */
using System;
using velneNex.Umbrella.Builder;


namespace velneNex.Umbrella.WinRT.Utilities.Core.Push
{
	internal class PushNotificationBuilder : IPushNotificationBuilder, IBuilder
	{
		/// <summary>
		/// Each builder has its own context, so actions appended here belong to this instance until
		/// Build is called.
		/// </summary>
		private readonly BuilderContext _context = new BuilderContext();

		#region IPushNotificationBuilder Members

		public IObservable<bool> ApplicationPushEnabled { get; private set; }

		public IObservable<bool> Enabled { get; private set; }

		public IPushRegistrar Registrar { get; private set; }

		/// <summary>
		/// The setters do no null check, so a later call simply replaces the earlier value.
		/// </summary>
		public void SetApplicationPushEnabled(IObservable<bool> value)
		{
			ApplicationPushEnabled = value;
		}

		public void SetPushEnabled(IObservable<bool> value)
		{
			Enabled = value;
		}

		public void SetRegistrar(IPushRegistrar registrar)
		{
			Registrar = registrar;
		}

		#endregion

		#region IBuilder Members

		public void AppendBuild(Action action)
		{
			_context.AppendBuildDependency(action);
		}

		public void Build()
		{
			_context.BuildDependencies();
		}

		#endregion
	}

	/// <summary>
	/// Each method returns the builder it was given. If a setting is chained twice, the last value
	/// wins.
	/// </summary>
	public static class PushNotificationBuilderExtensions
	{
		public static IPushNotificationBuilder PushEnabled(this IPushNotificationBuilder builder, IObservable<bool> isEnabled)
		{
			builder.SetPushEnabled(isEnabled);
			return builder;
		}

		public static IPushNotificationBuilder Registrar(this IPushNotificationBuilder builder, IPushRegistrar registrar)
		{
			builder.SetRegistrar(registrar);
			return builder;
		}

		public static IPushNotificationBuilder ApplicationPushEnabled(this IPushNotificationBuilder builder, IObservable<bool> isEnabled)
		{
			builder.SetApplicationPushEnabled(isEnabled);
			return builder;
		}
	}
}
