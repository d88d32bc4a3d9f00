/*
 * Connects to an LDAP server, binds with the configured credentials and runs one subtree search
 * per configured search base, turning each result entry into an AddressBookEntry. The cn attribute
 * becomes the display name, mail becomes the mail address, and every other returned attribute
 * becomes an extra field. Counts of found entries, ignored entries and truncated fields accumulate
 * in one SearchStatus across all bases. The field is never reset, so a reused instance keeps
 * adding to it. LDAP errors and an unexpected response type propagate as exceptions to the caller.
 */
using System;
using System.DirectoryServices.Protocols;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Garrato.Office.AddressBookReplicator.Configuration;
using Garrato.Office.AddressBookReplicator.Interfaces;
using Garrato.Office.AddressBookReplicator.Model;
using Encoding.Interop;
using Serilog;

namespace Garrato.Office.AddressBookReplicator.Replication
{
   // Performs an LDAP search and retrieve entries to a address book model
   public class LdapSearcher : IAddressBookSearcher
   {
      /// <summary>
      /// Always requested, ahead of the user-defined fields, because an entry is kept only when it
      /// has both a name and a mail address.
      /// </summary>
      private const string PredefinedSearchFields = "cn,mail";


      private SearchStatus _status;
      public SearchStatus Status { get { return _status; } }

      public AddressBook Search(LdapConfiguration configuration)
      {
         var serverName = configuration.ServerName;
         // When SSL is on, a server name without a colon gets the LDAPS port appended, so 'dc01'
         // becomes 'dc01:636'; a name with an explicit port is left as is.
         if (!serverName.Contains(":") && configuration.UseSsl)
            serverName += ":636";

         Log.Information("LDAP: connecting to server {Server}", serverName);
         using (var ldap = new LdapConnection(serverName))
         {
            NetworkCredential credential = null;
            if (configuration.Authentication != LdapAuthentication.Anonymous)
            {
               // Basic binds use an empty domain, and the other mechanisms pass the server name as
               // the domain; the configured password goes through Base52.Decode first.
               credential = new NetworkCredential(configuration.UserName, Base52.Decode(configuration.Password),
                  configuration.Authentication == LdapAuthentication.Basic ? "" : serverName);
               ldap.AuthType = configuration.Authentication.ToLdapAuthType();
               Log.Information("LDAP Bind: User = {UserName}, TLS = {UseSsl}, Auth={AuthType}", configuration.UserName,
                  configuration.UseSsl, configuration.Authentication);
            }
            else
            {
               ldap.AuthType = AuthType.Anonymous;
               Log.Information("LDAP Bind: Anonymous, TLS = {UseSsl}", configuration.UseSsl);
            }

            // The server certificate is accepted only when X509Certificate2.Verify approves it.
            ldap.SessionOptions.VerifyServerCertificate = (con, cer) => new X509Certificate2(cer).Verify();
            ldap.SessionOptions.SecureSocketLayer = configuration.UseSsl;
            ldap.SessionOptions.ProtocolVersion = 3;
            
            // Binds once for all search bases; with anonymous authentication the credential is
            // null.
            ldap.Bind(credential);

            var addressBook = new AddressBook();
            // Every base fills the same address book, with no duplicate check, so an entry found
            // under two bases appears twice.
            foreach (var searchBase in configuration.SearchBase)
            {
               PerformSearch(ldap, addressBook, searchBase, configuration);
            }

            Log.Information("Address book contains {FoundEntries} entries in total", addressBook.Count);
            return addressBook;
         }
      }

      private void PerformSearch(DirectoryConnection ldap, AddressBook addressBook, string searchBase,
         LdapConfiguration configuration)
      {
         // A blank base is skipped with a warning and adds nothing to the status.
         if (string.IsNullOrWhiteSpace(searchBase))
         {
            Log.Warning("Search base is empty string - no search done");
            return;
         }

         // TimeLimit is built from minutes, so a SearchTimeoutInMinutes of 5 gives 00:05:00.
         var searchRequest = new SearchRequest
         {
            DistinguishedName = searchBase,
            Filter = configuration.SearchFilter,
            Scope = SearchScope.Subtree,
            SizeLimit = configuration.MaxSearchResponses,
            TimeLimit = new TimeSpan(0, 0, configuration.SearchTimeoutInMinutes, 0)
         };
         
         SetSearchFields(searchRequest, PredefinedSearchFields, configuration.Fields);

         Log.Information("LDAP Search: Base = {SearchBase}, filter = {SearchFilter}, fields = {SearchFields}",
            searchRequest.DistinguishedName, searchRequest.Filter, searchRequest.Attributes);
         Log.Debug("LDAP Search: Size limit = {SizeLimit}, Time limit = {TimeLimit}", searchRequest.SizeLimit,
            searchRequest.TimeLimit);

         var response = ldap.SendRequest(searchRequest);
         if (response == null)
            throw new ApplicationException("LDAP Search: NULL response received");
         if (!(response is SearchResponse))
            throw new ApplicationException($"LDAP Search: Response is not SearchResponse {response}");

         var searchResponse = response as SearchResponse;
         // An empty result returns before the status is touched.
         if (searchResponse.Entries.Count == 0)
         {
            Log.Warning("LDAP Search: No entries found");
            return;
         }

         _status.EntriesFound += (ulong)searchResponse.Entries.Count;
         Log.Information("LDAP Search: Found {FoundEntries} entries", searchResponse.Entries.Count);

         foreach (SearchResultEntry entry in searchResponse.Entries)
         {
            // Entries without an attribute collection are counted as ignored.
            if (entry.Attributes?.Values == null)
            {
               Log.Warning("Entry {EntryName} has no attributes, entry will NOT be replicated",
                  entry.DistinguishedName);
               _status.EntriesIgnored++;
               continue;
            }

            Log.Debug("LDAP: Entry '{EntryName}' has {AttributeCount} attributes", entry.DistinguishedName,
               entry.Attributes.Values.Count);
            var addressBookEntry = new AddressBookEntry();
            foreach (DirectoryAttribute attribute in entry.Attributes.Values)
            {
               // TrimEnd drops the newline that GetStringValue appends after the last value, so a
               // single value 'Smith' stays 'Smith', while multi-valued attributes keep the
               // newlines between their values.
               string value = GetStringValue(attribute).TrimEnd();
               // Attribute names are matched case-insensitively, so 'CN' and 'Mail' land in the
               // required properties.
               switch (attribute.Name.ToLower())
               {
                  case "cn":
                     addressBookEntry.DisplayName = value;
                     Log.Debug("  Name: {Value}", value);
                     break;
                  case "mail":
                     addressBookEntry.Mail = value;
                     Log.Debug("  Mail: {Value}", value);
                     break;
                  default:
                     Log.Debug("  Field: {Name} = {Value}", attribute?.Name, value);
                     // Only field truncations are counted; a name or mail truncated later by
                     // AddEntry is not counted.
                     if (addressBookEntry.AddField(attribute.Name, value, Log.Warning) == ValidationState.Truncated)
                        _status.FieldsTruncated++;
                     break;
               }
            }

            // AddEntry drops entries that lack a name or a mail address, and those entries are
            // counted as ignored.
            if (addressBook.AddEntry(addressBookEntry, Log.Warning) == ValidationState.Invalid)
            {
               Log.Warning("  Entry: {EntryIgnored}", entry.DistinguishedName);
               _status.EntriesIgnored++;
            }
         }
      }

      private static void SetSearchFields(SearchRequest request, string predefined, string userDefined)
      {
         // Blank pieces, including the trailing one left by null user fields, are skipped, so
         // 'cn,mail' plus 'title,,dept' requests cn, mail, title and dept.
         var attributes = $"{predefined},{userDefined}".Split(',').ToList();
         foreach (string name in attributes)
         {
            if (string.IsNullOrWhiteSpace(name))
               continue;
            request.Attributes.Add(name);
         }
      }

      private static string GetStringValue(DirectoryAttribute attribute)
      {
         if (attribute.Count <= 0)
            return "";
         // Only the type of the first value decides this branch; text values are concatenated,
         // each followed by Environment.NewLine.
         if (attribute[0] is string) // Texts
            return attribute.GetValues(typeof(string)).Aggregate("", (current, value) => current + value + Environment.NewLine);
         // Binary values become text only for 16-byte values of names ending in 'guid'. Any other
         // binary value becomes an empty string and is still kept as an empty field.
         if (attribute.Name.EndsWith("guid", StringComparison.OrdinalIgnoreCase))
         {
            // GUID
            var rawValue = GetByteValue(attribute);
            if (rawValue != null && rawValue.Length == 16)
               return new Guid(rawValue).ToString();
         }
         return "";
      }

      private static byte[] GetByteValue(DirectoryAttribute attribute)
      {
         var value = attribute.GetValues(typeof(byte[]));
         // Returns the first value as bytes, or null when the attribute has no value.
         return (value.Length > 0) ? (byte[]) value[0] : null;
      }
   }
}
