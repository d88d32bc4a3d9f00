using Garrato.Net.RestClient.Interfaces;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Garrato.Net.RestClient
{
	/// <summary>
	/// A small JSON client for one service: paths are taken relative to the service URL, and a client
	/// given an authenticator signs in through it before its first request. A request that gets no
	/// response at all (connection refused, timeout) throws.
	/// </summary>
	public class RestClient : IRestClient
	{
		private readonly HttpClient _httpClient = new HttpClient();
		private readonly CancellationToken _cancellationToken;
		private IAuthenticator _authenticator;
		private bool _authenticated;

		public RestClient(string serviceUrl) : this(serviceUrl, CancellationToken.None)
		{
		}

		public RestClient(string url, CancellationToken token)
		{
			ServiceUrl = new Uri(url);
			_cancellationToken = token;
		}

		public Uri ServiceUrl { get; }

		public Action<string> Logger { get; private set; }

		public TimeSpan Timeout
		{
			get => _httpClient.Timeout;
			set => _httpClient.Timeout = value;
		}

		public RestClient AuthenticateUsing(IAuthenticator authenticator)
		{
			_authenticator = authenticator;
			return this;
		}

		public RestClient LogUsing(Action<string> logger)
		{
			Logger = logger;
			return this;
		}

		public void AddHeader(string name, string value)
		{
			_httpClient.DefaultRequestHeaders.Remove(name);
			_httpClient.DefaultRequestHeaders.TryAddWithoutValidation(name, value);
		}

		/// <summary>
		/// Sends the body as JSON.
		/// </summary>
		public Task<RestResult<T>> PostAsync<T>(string path, object body)
		{
			var json = JsonConvert.SerializeObject(body);
			return PostAsync<T>(path, new StringContent(json, System.Text.Encoding.UTF8, "application/json"), _cancellationToken);
		}

		public async Task<RestResult<T>> PostAsync<T>(string path, HttpContent content, CancellationToken token)
		{
			if (_authenticator != null && !_authenticated)
			{
				await _authenticator.Authenticate(this, token).ConfigureAwait(false);
				_authenticated = true;
			}

			var url = new Uri(ServiceUrl.AbsoluteUri.TrimEnd('/') + "/" + path.TrimStart('/'));
			Logger?.Invoke($"POST {url}");
			var response = await _httpClient.PostAsync(url, content, token).ConfigureAwait(false);
			var result = new RestResult<T>
			{
				Code = (int)response.StatusCode,
				RawData = await response.Content.ReadAsStringAsync().ConfigureAwait(false),
				OriginalHttpResponseMessage = response,
				IsError = !response.IsSuccessStatusCode
			};
			Logger?.Invoke($"POST {url}: {result.Code} {response.ReasonPhrase}");

			if (!result.IsError)
			{
				try
				{
					result.Data = JsonConvert.DeserializeObject<T>(result.RawData);
				}
				catch (JsonException e)
				{
					result.IsError = true;
					result.Exception = e;
				}
			}
			return result;
		}
	}
}
