/*
 * Holds two fixed string constants, a task folder name and a task name.
 */
namespace Garrato.Office.AddressBookReplicator.UI
{
    public static class Const
    {
        public const string GarratoTaskFolder = "Garrato";
        public const string GarratoTaskName = "Garrato Address Book Replicator";
    }
}
