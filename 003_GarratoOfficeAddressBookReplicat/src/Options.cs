/*
 * Holds the two command-line options: the configuration file to use, and a JSON address book that
 * is uploaded without an LDAP search when given.
 */
using CommandLine;

namespace Garrato.Office.AddressBookReplicator
{
   class Options
   {
      [Option(HelpText = "Specifies the configuration file to use for replication")]
      public string Config { get; set; }

      [Option(HelpText = "Specifies a JSON address book file to upload (without doing the LDAP search)")]
      public string Upload { get; set; }
   }
}
