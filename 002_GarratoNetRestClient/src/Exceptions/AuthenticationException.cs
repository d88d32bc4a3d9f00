using System;

namespace Garrato.Net.RestClient.Exceptions
{
	/// <summary>
	/// Thrown when signing in to the service fails.
	/// </summary>
	public class AuthenticationException : Exception
	{
		public AuthenticationException(string message) : base(message)
		{
		}

		public AuthenticationException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
