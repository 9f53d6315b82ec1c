/*
 * Exercises the framework's IoC container with a fresh core Container and disposal log for each
 * test, which xUnit provides by building a new class instance per test. The checks cover how named
 * and unnamed registrations are kept apart, how a child container overrides and falls back to its
 * parent, the order in which disposal runs, and the messages given for missing or circular
 * registrations. Tracked writes its name into the shared log when disposed, and the disposal order
 * is read from that log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApplicationFramework.Serialization;
using CommonServiceLocator;
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Patterns.Serialization;
using Solridex.Support.Serialization;
using Xunit;

namespace Solridex.Tests.Framework
{
	/// <summary>
	/// The IoC container (006) as the program uses it: the core container with named and unnamed
	/// registrations, and a child container per window that overrides some and is disposed when
	/// its window closes.
	/// </summary>
	public class ContainerTests
	{
		private readonly Container _core = new Container();
		private readonly List<string> _disposed = new List<string>();

		[Fact]
		public void NamedAndUnnamedRegistrations_AreKeptApart_AndResolvedLazilyOncePerRegistration()
		{
			// Module.GetCoreContainer order: the serializer wrapping "JsonSerializer" is
			// registered before it.
			Solridex.Support.Module.InitializeCore(_core);
			var built = 0;
			// The built counter shows the factory runs only once across all the resolves below,
			// including the GetInstance calls from the service-locator interface.
			_core.Register<ISerializer>("JsonSerializer", c => { built++; return new JSonSerializer(); });

			Assert.IsType<JsonStaticSerializer>(_core.Resolve<ISerializer>());
			Assert.IsType<JSonSerializer>(_core.ResolveNamed<ISerializer>("JsonSerializer"));
			Assert.Same(_core.Resolve<ISerializer>(), _core.GetInstance<ISerializer>());
			Assert.Same(_core.ResolveNamed<ISerializer>("JsonSerializer"), _core.GetInstance<ISerializer>("JsonSerializer"));
			Assert.Equal(1, built);

			var replacement = new JSonSerializer();
			// Registering an instance under an existing name replaces that registration.
			// GetAllInstances therefore still counts 2: the unnamed serializer and the one named
			// "JsonSerializer".
			_core.Register<ISerializer>("JsonSerializer", replacement);
			Assert.Same(replacement, _core.ResolveNamed<ISerializer>("JsonSerializer"));
			Assert.IsType<JsonStaticSerializer>(_core.Resolve<ISerializer>());
			Assert.Equal(2, _core.GetAllInstances<ISerializer>().Count());
		}

		[Fact]
		public void ChildContainer_SeesTheParent_AndItsOverridesStayInTheChild()
		{
			_core.Register("Scheduler", c => "background");
			// The factory receives the core container as c, so even when resolved through the
			// child it reads the core's "Scheduler", giving "uses background".
			_core.Register<Func<string>>(c => () => "uses " + c.ResolveNamed<string>("Scheduler"));
			_core.Register("Shared", "core");
			var window = _core.CreateChildContainer("MultiView_1");
			window.Register("Scheduler", c => "dispatcher");
			window.Register("Own", "window");

			Assert.Equal("dispatcher", window.ResolveNamed<string>("Scheduler"));
			Assert.Equal("background", _core.ResolveNamed<string>("Scheduler"));
			Assert.Equal("core", window.ResolveNamed<string>("Shared"));
			Assert.Equal("uses background", window.Resolve<Func<string>>()());
			Assert.Throws<ActivationException>(() => _core.ResolveNamed<string>("Own"));
			// The child's own registrations come first, in order, and then the parent's that the
			// child does not override. The core's "background" is left out because the child
			// overrides "Scheduler".
			Assert.Equal(new[] { "dispatcher", "window", "core" }, window.GetAllInstances<string>());
		}

		[Fact]
		public void DisposingTheChild_DisposesWhatItsFactoriesMade_NewestFirst_AndLeavesTheParent()
		{
			// "given" is an instance handed in rather than built, and "unused" is never resolved,
			// so neither appears in the disposal log.
			var given = new Tracked("given", _disposed);
			_core.Register(c => new Tracked("core", _disposed));
			var window = _core.CreateChildContainer("MultiView_1");
			window.Register("first", c => new Tracked("first", _disposed));
			window.Register("second", c => new Tracked("second", _disposed));
			window.Register("given", given);
			window.Register("unused", c => new Tracked("unused", _disposed));
			window.ResolveNamed<Tracked>("first");
			window.ResolveNamed<Tracked>("second");
			window.ResolveNamed<Tracked>("given");
			// The unnamed Tracked comes from the core's factory, so the core owns it and disposing
			// the child leaves it alive.
			var core = window.Resolve<Tracked>();

			window.Dispose();
			// The second Dispose must not log anything again.
			window.Dispose();

			Assert.Equal(new[] { "second", "first" }, _disposed);
			Assert.Throws<ObjectDisposedException>(() => window.ResolveNamed<Tracked>("first"));
			Assert.Same(core, _core.Resolve<Tracked>());

			var other = _core.CreateChildContainer("MultiView_2");
			other.Register(c => new Tracked("other", _disposed));
			other.Resolve<Tracked>();
			// Disposing the core disposes the remaining child's "other" before the core's own
			// "core".
			_core.Dispose();
			Assert.Equal(new[] { "second", "first", "other", "core" }, _disposed);
		}

		[Fact]
		public void MissingOrCircularRegistration_Fails()
		{
			var window = _core.CreateChildContainer("MultiView_1");
			_core.Register<ISerializer>("JsonSerializer", c => new JSonSerializer());
			// int depends on Tracked and Tracked depends on int, so resolving either one must
			// report a circular dependency.
			_core.Register(c => c.Resolve<Tracked>().Name.Length);
			_core.Register(c => new Tracked(c.Resolve<int>().ToString(), _disposed));

			var unnamed = Assert.Throws<ActivationException>(() => window.Resolve<ISerializer>());
			// The lookup from the child falls through to the root, and the message names the path
			// "root/MultiView_1". Only a named ISerializer exists, so the unnamed lookup fails.
			Assert.Equal("No registration of velneNex.Umbrella.Patterns.Serialization.ISerializer in container root/MultiView_1.", unnamed.Message);
			// Names are case-sensitive, so "jsonSerializer" does not match "JsonSerializer".
			// GetService returns null where Resolve throws.
			var named = Assert.Throws<ActivationException>(() => window.ResolveNamed<ISerializer>("jsonSerializer"));
			Assert.Contains("named \"jsonSerializer\"", named.Message);
			Assert.Null(window.GetService(typeof(ISerializer)));
			Assert.Contains("Circular dependency", Assert.Throws<ActivationException>(() => _core.Resolve<int>()).Message);
		}

		private sealed class Tracked : IDisposable
		{
			private readonly List<string> _log;

			public Tracked(string name, List<string> log)
			{
				Name = name;
				_log = log;
			}

			public string Name { get; }

			public void Dispose() => _log.Add(Name);
		}
	}
}
