using System.Configuration;

namespace Garrato.Net.RestClient.GarratoCloud
{
	/// <summary>
	/// The "Garrato" section of Replicator.json: where the cloud service is and how to sign in to it.
	/// </summary>
	public class GarratoConfiguration
	{
		public string ServiceUrl { get; set; } = "";

		/// <summary>
		/// Optional; when empty the token service is taken at the service URL's scheme, host and port.
		/// </summary>
		public string AuthenticationUrl { get; set; } = "";

		public string UserName { get; set; } = "";

		/// <summary>
		/// Kept encoded (Encoding.Interop.Base52); decoded only for signing in.
		/// </summary>
		public string Password { get; set; } = "";

		public void Validate()
		{
			if (string.IsNullOrWhiteSpace(ServiceUrl))
			{
				throw new ConfigurationErrorsException("Configuration missing: Garrato Service URL");
			}

			if (string.IsNullOrWhiteSpace(UserName))
			{
				throw new ConfigurationErrorsException("Configuration missing: Garrato User Name");
			}

			if (string.IsNullOrWhiteSpace(Password))
			{
				throw new ConfigurationErrorsException("Configuration missing: Garrato Password");
			}
		}
	}
}
