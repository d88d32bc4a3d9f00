/*
 * Tests LDAP reachability by running one search with the configured settings on a worker thread.
 * The result is true when the search returns, and any exception it throws faults the returned
 * task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Garrato.Net.RestClient.Interfaces;
using System.DirectoryServices.Protocols;
using Garrato.Office.AddressBookReplicator.Configuration;

namespace Garrato.Office.AddressBookReplicator.Replication
{
    public class LdapConnectivity : IConnectivity
    {
        private readonly LdapConfiguration _configuration;

        public LdapConnectivity(LdapConfiguration configuration)
        {
            _configuration = configuration;
        }
        
        public Task<bool> Test(Action<string> logger, CancellationToken cancellationToken)
        {
            // The token only stops the work if it is cancelled before the task starts; a search
            // already running is not interrupted.
            return Task.Run(() =>
            {
                var searcher = new LdapSearcher();
                searcher.Search(_configuration);
                return true;
            }, cancellationToken);
        }
    }
}
