/*
 * Async, cancellable authentication contract; the user name/password flow adds a bearer
 * Authorization header.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Garrato.Net.RestClient.Interfaces
{
	public interface IAuthenticator
	{
		Task Authenticate(IRestClient client, CancellationToken cancellationToken);
	}
}
