using Garrato.Net.RestClient.Exceptions;
using Garrato.Net.RestClient.Interfaces;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Garrato.Net.RestClient.Authentication
{
	/// <summary>
	/// Signs in with the password grant: posts credentials as a form to "/connect/token" and stores
	/// the returned bearer token on the client.
	/// </summary>
	public class GarratoUserNamePasswordFlow : IAuthenticator
	{
		/// <summary>
		/// The authentication service url
		/// </summary>
		public string AuthenticationUrl { get; set; }
		/// <summary>
		/// The user name to use when authenticating
		/// </summary>
		public string UserName { get; set; }
		/// <summary>
		/// The password to use when authenticating
		/// </summary>
		public string Password { get; set; }

		/// <summary>
		/// The client id
		/// </summary>
		public string ClientId { get; set; } = "YOUR_CLIENT_ID";
		/// <summary>
		/// The client secret
		/// </summary>
		public string ClientSecret { get; set; } = "YOUR_CLIENT_SECRET";
		/// <summary>
		/// Grant type, defaults to password
		/// </summary>
		public string GrantType { get; set; } = "password";
		/// <summary>
		/// Authentication scope. Set to read to only get the permission to read
		/// Set to edit to get logged in with permissions to modify data
		/// </summary>
		public string Scope { get; set; } = "read";

		/// <summary>
		/// Use this method to authenticate against a Garrato provider
		/// </summary>
		/// <param name="client">The client to authenticate</param>
		/// <param name="cancellationToken">Token used to cancel the request</param>
		public async Task Authenticate(IRestClient client, CancellationToken cancellationToken)
		{
			if (client == null)
			{
				throw new AuthenticationException("No Http client available");
			}

			// An explicit AuthenticationUrl wins; otherwise the token service is assumed on the
			// same scheme, host and port as the client, dropping any path.
			var uri = AuthenticationUrl;
			if (string.IsNullOrWhiteSpace(uri) && !string.IsNullOrWhiteSpace(client.ServiceUrl.Host))
			{
				uri = $"{client.ServiceUrl.Scheme}://{client.ServiceUrl.Host}";
				// The port is appended only when positive, so a URL without one yields just scheme
				// and host.
				if (client.ServiceUrl.Port > 0)
				{
					uri += $":{client.ServiceUrl.Port}";
				}
			}
			if (string.IsNullOrWhiteSpace(uri))
			{
				throw new AuthenticationException("No authentication service configured");
			}
			// A separate client is used so the token request carries none of the target client's
			// headers, while sharing its logger.
			var authClient = new RestClient(uri, cancellationToken).LogUsing(client.Logger);

			var tokenResult = await authClient.PostAsync<GarratoToken>("/connect/token", new FormUrlEncodedContent(new KeyValuePair<string,string>[] {
				new KeyValuePair<string, string>("client_id", ClientId),
				new KeyValuePair<string, string>("client_secret", ClientSecret),
				new KeyValuePair<string, string>("scope", Scope),
				new KeyValuePair<string, string>("grant_type", GrantType),
				new KeyValuePair<string, string>("username", UserName),
				new KeyValuePair<string, string>("password", Password)
			}), cancellationToken);

			// Failures surface as AuthenticationException carrying the HTTP reason phrase, the
			// token URL and any inner exception.
			if (tokenResult.IsError)
			{
				throw new AuthenticationException($"Authentication request failed: {tokenResult.OriginalHttpResponseMessage.ReasonPhrase} ({authClient.ServiceUrl})", tokenResult.Exception);
			}

			// The token type is compared case-insensitively; a missing type or empty token is
			// rejected before any header is set.
			if (string.IsNullOrWhiteSpace(tokenResult.Data.AccessToken) || tokenResult.Data.TokenType?.ToLower() != "bearer")
			{
				throw new AuthenticationException("Bad or invalid token");
			}

			// Only reached after every check passes, so a failed sign-in never changes the
			// client's headers.
			client.AddHeader("Authorization", $"Bearer {tokenResult.Data.AccessToken}");
		}
	}
}
