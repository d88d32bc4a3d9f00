/*
 * Contract for uploading an address book asynchronously and returning the replication response.
 */
using System.Threading.Tasks;
using Garrato.Office.AddressBookReplicator.Model;

namespace Garrato.Office.AddressBookReplicator.Interfaces
{
    public interface IAddressBookUploader
    {
        Task<AddressBookReplicationResponse> UploadAsync(AddressBook addressBook);
    }
}
