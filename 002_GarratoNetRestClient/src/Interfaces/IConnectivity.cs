/*
 * Async connectivity check returning true or false, with a string logger callback and cancellation
 * token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Garrato.Net.RestClient.Interfaces
{
	public interface IConnectivity
	{
		Task<bool> Test(Action<string> logger, CancellationToken cancellationToken);
	}
}
