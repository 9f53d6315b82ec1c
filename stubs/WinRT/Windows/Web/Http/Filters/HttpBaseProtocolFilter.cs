// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Security.Cryptography.Certificates;

namespace Windows.Web.Http.Filters
{
	/// <summary>
	/// The filter that talks to the network, over System.Net.Http: redirects, decompression, connection limit,
	/// client certificate and ignorable server certificate errors as set, cookies from the app's jar
	/// (process-wide, kept on disk across runs).
	/// As on the platform, connections are pooled for the whole process: filters with the same settings share one handler.
	/// </summary>
	public sealed class HttpBaseProtocolFilter : IHttpFilter
	{
		private static readonly ConcurrentDictionary<string, HttpMessageInvoker> Shared = new ConcurrentDictionary<string, HttpMessageInvoker>();

		private readonly object _gate = new object();
		private HttpMessageInvoker _invoker;
		/// <summary>
		/// The platform filter also has settings for cache control, proxy use, server and proxy
		/// credentials and UI prompts, which this stub leaves out.
		/// </summary>
		private bool _allowAutoRedirect = true;
		private bool _automaticDecompression = true;
		private uint _maxConnectionsPerServer = 6;
		private Certificate _clientCertificate;

		public HttpBaseProtocolFilter()
		{
			IgnorableServerCertificateErrors = new List<ChainValidationResult>();
		}

		public bool AllowAutoRedirect
		{
			get => _allowAutoRedirect;
			set => Change(() => _allowAutoRedirect = value);
		}

		public bool AutomaticDecompression
		{
			get => _automaticDecompression;
			set => Change(() => _automaticDecompression = value);
		}

		public uint MaxConnectionsPerServer
		{
			get => _maxConnectionsPerServer;
			set => Change(() => _maxConnectionsPerServer = value == 0 ? 1 : value);
		}

		public Certificate ClientCertificate
		{
			get => _clientCertificate;
			set => Change(() => _clientCertificate = value);
		}

		/// <summary>Server certificate errors that do not fail a request (read when a request is sent).</summary>
		public IList<ChainValidationResult> IgnorableServerCertificateErrors { get; }

		/// <summary>The cookies of the app (one jar for the whole process, kept across runs).</summary>
		public HttpCookieManager CookieManager { get; } = new HttpCookieManager();

		public IAsyncOperationWithProgress<HttpResponseMessage, HttpProgress> SendRequestAsync(HttpRequestMessage request)
		{
			if (request == null) throw new ArgumentNullException(nameof(request));
			if (request.RequestUri == null) throw new InvalidOperationException("The request has no URI.");
			return AsyncInfo.Run<HttpResponseMessage, HttpProgress>((ct, progress) => SendAsync(request, ct, progress));
		}

		private async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken ct, IProgress<HttpProgress> progress)
		{
			var net = new global::System.Net.Http.HttpRequestMessage(new global::System.Net.Http.HttpMethod(request.Method.Method), request.RequestUri);
			if (request.Content != null)
			{
				net.Content = request.Content is IHttpContentSource source
					? await source.Body.ToNetAsync(ct).ConfigureAwait(false)
					: new ByteArrayContent((await request.Content.ReadAsBufferAsync().AsTask(ct).ConfigureAwait(false)).ToArray());
			}
			foreach (var header in request.Headers.Store.Raw)
			{
				if (!net.Headers.TryAddWithoutValidation(header.Key, header.Value))
				{
					net.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value);
				}
			}

			var netResponse = await Invoker().SendAsync(net, ct).ConfigureAwait(false);
			// The handler has put any cookies of the response (and of the redirects before it) in the jar.
			CookieStore.Save(HttpCookieManager.Jar);
			var response = new HttpResponseMessage((HttpStatusCode)(int)netResponse.StatusCode)
			{
				ReasonPhrase = netResponse.ReasonPhrase,
				RequestMessage = request,
			};
			foreach (var header in netResponse.Headers)
			{
				foreach (var value in header.Value) response.Headers.Store.Append(header.Key, value);
			}

			ReceivedHttpContent content;
			if (request.CompletionOption == HttpCompletionOption.ResponseContentRead)
			{
				var bytes = await netResponse.Content.ReadAsByteArrayAsync(ct).ConfigureAwait(false);
				// This stub reports progress only once, after the whole body is read, and never
				// when only the headers are awaited; it also leaves Stage unset. The platform
				// reports progress repeatedly as the request moves through its stages.
				progress.Report(new HttpProgress { BytesReceived = (ulong)bytes.Length, TotalBytesToReceive = (ulong)bytes.Length });
				content = new ReceivedHttpContent(bytes, netResponse);
			}
			else
			{
				content = new ReceivedHttpContent(c => netResponse.Content.ReadAsStreamAsync(c), netResponse);
			}
			foreach (var header in netResponse.Content.Headers)
			{
				foreach (var value in header.Value) content.Headers.Store.Append(header.Key, value);
			}
			response.Content = content;
			return response;
		}

		private HttpMessageInvoker Invoker()
		{
			lock (_gate)
			{
				if (_invoker != null) return _invoker;
				var ignorable = IgnorableServerCertificateErrors.Distinct().OrderBy(e => e).ToList();
				var key = string.Join("|",
					_allowAutoRedirect,
					_automaticDecompression,
					_maxConnectionsPerServer,
					_clientCertificate?.X509.Thumbprint ?? "-",
					string.Join(",", ignorable));
				_invoker = Shared.GetOrAdd(key, _ => Build(ignorable));
				return _invoker;
			}
		}

		private HttpMessageInvoker Build(List<ChainValidationResult> ignorable)
		{
			var handler = new SocketsHttpHandler
			{
				AllowAutoRedirect = _allowAutoRedirect,
				AutomaticDecompression = _automaticDecompression ? DecompressionMethods.All : DecompressionMethods.None,
				MaxConnectionsPerServer = (int)Math.Min(_maxConnectionsPerServer, int.MaxValue),
				UseCookies = true,
				CookieContainer = HttpCookieManager.Jar,
			};
			if (_clientCertificate != null)
			{
				handler.SslOptions.ClientCertificates = new X509CertificateCollection { _clientCertificate.X509 };
			}
			if (ignorable.Count > 0)
			{
				handler.SslOptions.RemoteCertificateValidationCallback = (sender, certificate, chain, errors) => Accept(errors, chain, ignorable);
			}
			return new HttpMessageInvoker(handler, disposeHandler: true);
		}

		private static bool Accept(SslPolicyErrors errors, X509Chain chain, List<ChainValidationResult> ignorable)
		{
			if (errors == SslPolicyErrors.None) return true;
			if ((errors & SslPolicyErrors.RemoteCertificateNotAvailable) != 0) return false;
			if ((errors & SslPolicyErrors.RemoteCertificateNameMismatch) != 0 && !ignorable.Contains(ChainValidationResult.InvalidName)) return false;
			if ((errors & SslPolicyErrors.RemoteCertificateChainErrors) != 0)
			{
				foreach (var status in chain?.ChainStatus ?? Array.Empty<X509ChainStatus>())
				{
					if (status.Status == X509ChainStatusFlags.NoError) continue;
					if (!ignorable.Contains(ResultOf(status.Status))) return false;
				}
			}
			return true;
		}

		private static ChainValidationResult ResultOf(X509ChainStatusFlags status)
		{
			if ((status & X509ChainStatusFlags.NotTimeValid) != 0) return ChainValidationResult.Expired;
			if ((status & X509ChainStatusFlags.Revoked) != 0) return ChainValidationResult.Revoked;
			if ((status & X509ChainStatusFlags.NotSignatureValid) != 0) return ChainValidationResult.InvalidSignature;
			if ((status & X509ChainStatusFlags.NotValidForUsage) != 0) return ChainValidationResult.WrongUsage;
			if ((status & X509ChainStatusFlags.UntrustedRoot) != 0) return ChainValidationResult.Untrusted;
			if ((status & X509ChainStatusFlags.PartialChain) != 0) return ChainValidationResult.IncompleteChain;
			if ((status & X509ChainStatusFlags.RevocationStatusUnknown) != 0) return ChainValidationResult.RevocationInformationMissing;
			if ((status & X509ChainStatusFlags.OfflineRevocation) != 0) return ChainValidationResult.RevocationFailure;
			if ((status & X509ChainStatusFlags.InvalidBasicConstraints) != 0) return ChainValidationResult.BasicConstraintsError;
			if ((status & X509ChainStatusFlags.HasNotSupportedCriticalExtension) != 0) return ChainValidationResult.UnknownCriticalExtension;
			return ChainValidationResult.OtherErrors;
		}

		/// <summary>A setting changed: the next request builds a handler with the new settings.</summary>
		private void Change(Action set)
		{
			lock (_gate)
			{
				set();
				_invoker = null;
			}
		}

		/// <summary>Lets go of the shared handler (the process keeps its connections, as the platform does).</summary>
		public void Dispose()
		{
			lock (_gate) _invoker = null;
		}
	}
}
