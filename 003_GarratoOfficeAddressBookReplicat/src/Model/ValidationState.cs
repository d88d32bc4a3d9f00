/*
 * Enumerates three outcomes of a validation: valid, truncated or invalid.
 */
namespace Garrato.Office.AddressBookReplicator.Model
{
    public enum ValidationState
    {
        Valid,
        Truncated,
        Invalid
    }
}
