using System;

namespace Garrato.Net.RestClient.Interfaces
{
	/// <summary>
	/// What an authenticator needs of the client it signs in: where it points, where it logs and a
	/// way to add a header to every later request.
	/// </summary>
	public interface IRestClient
	{
		Uri ServiceUrl { get; }

		Action<string> Logger { get; }

		void AddHeader(string name, string value);
	}
}
