/*
 * Contract for searching an address book with LDAP settings, exposing a status value alongside.
 */
namespace Garrato.Office.AddressBookReplicator.Interfaces
{
    using Model;
    using Configuration;

    public interface IAddressBookSearcher
    {
        SearchStatus Status { get; }

        AddressBook Search(LdapConfiguration configuration);
    }
}
