using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Solridex.Tests
{
	/// <summary>
	/// Starts the story-server stand-in (stubs/StoryHub) as a child process on a free loopback
	/// port, and points the app at it through SOLRIDEX_SERVER (and its data folder through
	/// SOLRIDEX_DATA) for the tests of this process.
	/// </summary>
	public sealed class StoryHubServer : IDisposable
	{
		private readonly Process _process;

		/// <summary>
		/// The data folder is named before any test runs: the stand-in's ApplicationData takes
		/// SOLRIDEX_DATA on its first use, which a test outside the server's collection can make
		/// before the server starts (it then used the shared default folder of every run). Tests
		/// outside the collection use it until the last one ends, so it goes when the process ends.
		/// </summary>
		[ModuleInitializer]
		internal static void NameTheDataFolder()
		{
			var folder = Path.Combine(Path.GetTempPath(), "Solridex.Tests." + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("SOLRIDEX_DATA", folder);
			AppDomain.CurrentDomain.ProcessExit += (s, e) =>
			{
				try
				{
					Directory.Delete(folder, true);
				}
				catch (IOException)
				{
				}
			};
		}

		public StoryHubServer()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();

			BaseUri = "http://127.0.0.1:" + port;
			DataFolder = Environment.GetEnvironmentVariable("SOLRIDEX_DATA");
			Directory.CreateDirectory(DataFolder);

			var start = new ProcessStartInfo("dotnet")
			{
				WorkingDirectory = AppContext.BaseDirectory,
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
			};
			start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "StoryHub.dll"));
			start.ArgumentList.Add("--urls");
			start.ArgumentList.Add(BaseUri);
			_process = Process.Start(start);
			_process.OutputDataReceived += (s, e) => { };
			_process.ErrorDataReceived += (s, e) => { };
			_process.BeginOutputReadLine();
			_process.BeginErrorReadLine();

			var deadline = DateTime.UtcNow.AddSeconds(60);
			while (true)
			{
				try
				{
					using (var client = new TcpClient())
					{
						client.Connect(IPAddress.Loopback, port);
						break;
					}
				}
				catch (SocketException) when (DateTime.UtcNow < deadline && !_process.HasExited)
				{
					Thread.Sleep(200);
				}
			}

			Environment.SetEnvironmentVariable("SOLRIDEX_SERVER", BaseUri);
		}

		public string BaseUri { get; }

		public string DataFolder { get; }

		public void Dispose()
		{
			try
			{
				_process.Kill(entireProcessTree: true);
				_process.WaitForExit(10000);
			}
			catch (InvalidOperationException)
			{
			}
		}
	}
}
