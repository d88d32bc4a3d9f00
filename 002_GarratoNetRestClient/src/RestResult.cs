using System;
using System.Net.Http;

namespace Garrato.Net.RestClient
{
	/// <summary>
	/// The outcome of a request that got a response: an error result (any status other than 2xx, or
	/// a body that is not the expected JSON) still carries the response.
	/// </summary>
	public class RestResult<T>
	{
		public bool IsError { get; set; }

		/// <summary>
		/// The HTTP status code.
		/// </summary>
		public int Code { get; set; }

		/// <summary>
		/// The response body as text.
		/// </summary>
		public string RawData { get; set; }

		/// <summary>
		/// The response body read as JSON; default when the request failed.
		/// </summary>
		public T Data { get; set; }

		public Exception Exception { get; set; }

		public HttpResponseMessage OriginalHttpResponseMessage { get; set; }
	}
}
