/*
 * Maps the access_token, expires_in and token_type fields of a JSON token response onto
 * properties.
 */
using Newtonsoft.Json;

namespace Garrato.Net.RestClient.Authentication
{
	public class GarratoToken
	{
		[JsonProperty("access_token")]
		public string AccessToken { get; set; }

		/// <summary>
		/// Read as a string, not a number.
		/// </summary>
		[JsonProperty("expires_in")]
		public string ExpiresIn { get; set; }

		[JsonProperty("token_type")]
		public string TokenType { get; set; }
	}
}
