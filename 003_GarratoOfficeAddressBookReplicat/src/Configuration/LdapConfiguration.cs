/*
 * Holds the LDAP connection and search settings with their defaults, and moves them to and from a
 * fixed LocalMachine registry key. LoadFromRegistry reads each named value through Read, falling
 * back to defaults when the key or a value is missing. SaveToRegistry writes the same values back,
 * creating the key if needed. The search base list is stored as one registry value per entry under
 * numbered names. Validate checks the values before use and throws on the first missing required
 * setting.
 */
namespace Garrato.Office.AddressBookReplicator.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using Microsoft.Win32;
    using Newtonsoft.Json;

    /// <summary>
    /// Explicit numbers keep the values stable; Anonymous is 0, so an unset Authentication property
    /// means anonymous binding and Validate asks for no credentials.
    /// </summary>
    public enum LdapAuthentication
    {
        Anonymous = 0,
        Basic = 1,
        Digest = 2,
        Ntlm = 3,
        Negotiate = 4
    }

    public class LdapConfiguration
    {
        private const string DefaultFilter = "(&(objectCategory=person)(objectClass=user))";
        private const string DefaultFields = "givenName,sn,telephonenumber,title,company,displayName,info,mobile,proxyAddresses";

        public const string AddressBookReplicatorRegistryKey = @"Software\Garrato\AddressBookSynchronizer\LDAP";
        public const string LdapEnabledKey = "LdapEnabled";
        public const string LdapFieldsKey = "LdapFields";
        public const string LdapPasswordKey = "LdapPassword";
        public const string SearchBaseKey = "SearchBase";
        public const string LdapSearchFilterKey = "LdapSearchFilter";
        public const string LdapServerAddressKey = "LdapServerAddress";
        public const string LdapUsernameKey = "LdapUsername";
        public const string LdapUseSslKey = "LdapUseSsl";
        public bool Enabled { get; set; } = true;
        public string Fields { get; set; } = DefaultFields;
        public int MaxSearchResponses { get; set; } = 50000;
        public string Password { get; set; } = "";

        public List<string> SearchBase { get; set; } = new List<string>();

        /// <summary>
        /// Not serialized, so JSON keeps only the SearchBase list; this is the same list as one
        /// entry per line. Lines are joined with CRLF and split on CRLF or LF.
        /// </summary>
        [JsonIgnore]
        public string SearchBaseText
        {
            get => string.Join("\r\n", SearchBase);
            set
            {
                SearchBase.Clear();
                // An empty string yields a list with one empty entry, which Validate still counts
                // as a search base.
                SearchBase = value.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None).ToList();
            }
        }

        public string SearchFilter { get; set; } = DefaultFilter;
        public int SearchTimeoutInMinutes { get; set; } = 30;
        public string ServerName { get; set; } = "";
        public string UserName { get; set; } = "";
        public bool UseSsl { get; set; }
        public LdapAuthentication Authentication { get; set; }

        public void LoadFromRegistry()
        {
            // OpenSubKey returns null when the key does not exist; Read then returns each default,
            // so a missing key gives an enabled configuration with the default filter and fields.
            using (var rootKey = Registry.LocalMachine.OpenSubKey(AddressBookReplicatorRegistryKey))
            {
                // Only the exact text "1" counts as true; a missing value defaults to enabled,
                // while UseSsl below defaults to off.
                Enabled = Read(rootKey, LdapEnabledKey, "1") == "1";
                Fields = Read(rootKey, LdapFieldsKey, DefaultFields);
                // The stored text is passed through Encoding.Interop.Base52.Encode before it lands
                // in Password; an absent value is read as an empty string first.
                Password = Encoding.Interop.Base52.Encode(Read(rootKey, LdapPasswordKey));
                var searchBase = Read(rootKey, SearchBaseKey, "");
                SearchBase.Clear();
                // Entries are read from SearchBase, then SearchBase2, SearchBase3 and so on until
                // the first missing or empty value; with SearchBase and SearchBase2 set and
                // SearchBase3 absent, the list holds two entries. If SearchBase itself is empty,
                // no numbered values are read.
                if (!string.IsNullOrEmpty(searchBase))
                {
                    SearchBase.Add(searchBase);
                    int i = 2;
                    while (!string.IsNullOrEmpty(searchBase))
                    {
                        searchBase = Read(rootKey, SearchBaseKey + i);
                        if (!string.IsNullOrEmpty(searchBase))
                        {
                            SearchBase.Add(searchBase);
                        }
                        i++;
                    }
                }

                SearchFilter = Read(rootKey, LdapSearchFilterKey, DefaultFilter);
                ServerName = Read(rootKey, LdapServerAddressKey);
                UserName = Read(rootKey, LdapUsernameKey);
                UseSsl = Read(rootKey, LdapUseSslKey, "0") == "1";
            }
        }

        public void SaveToRegistry()
        {
            // Opened writable; when it is null the key is created, and if that also gives null the
            // method throws below.
            var rootKey = Registry.LocalMachine.OpenSubKey(AddressBookReplicatorRegistryKey, true);
            try
            {
                if (rootKey == null)
                {
                    rootKey = Registry.LocalMachine.CreateSubKey(AddressBookReplicatorRegistryKey);
                }

                if (rootKey != null)
                {
                    rootKey.SetValue(LdapEnabledKey, Enabled ? "1" : "0");
                    rootKey.SetValue(LdapFieldsKey, Fields);
                    rootKey.SetValue(LdapPasswordKey, Password);

                    // Entries go to the same numbered names the loader walks, and the value one
                    // past the last is deleted so the read loop stops there; with three entries
                    // SearchBase, SearchBase2 and SearchBase3 are written and SearchBase4 is
                    // removed.
                    if (SearchBase.Count > 0)
                    {
                        rootKey.SetValue(SearchBaseKey, SearchBase[0]);
                        int i = 1;
                        for (; i < SearchBase.Count; i++)
                        {
                            rootKey.SetValue(SearchBaseKey + (i + 1), SearchBase[i]);
                        }

                        // DeleteValue throws when the value does not exist, so that exception is
                        // ignored.
                        try
                        {
                            rootKey.DeleteValue(SearchBaseKey + (i + 1));
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        // With an empty list the base value and numbered values 2 through 9 are
                        // removed; any exception, such as one for an absent value, ends the
                        // deletions and is ignored.
                        try
                        {
                            rootKey.DeleteValue(SearchBaseKey);
                            for (int i = 2; i < 10; i++)
                            {
                                rootKey.DeleteValue(SearchBaseKey + i);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                    rootKey.SetValue(LdapSearchFilterKey, SearchFilter);
                    rootKey.SetValue(LdapServerAddressKey, ServerName);
                    rootKey.SetValue(LdapUsernameKey, UserName);
                    rootKey.SetValue(LdapUseSslKey, UseSsl ? "1" : "0");
                }
                else
                {
                    throw new ApplicationException(
                        "Unable to save LDAP configuration in Windows Registry (LocalMachine). This application requires Administrator privileges.");
                }
            }
            finally
            {
                // Runs even when writing throws, closing whichever key was opened or created.
                rootKey?.Close();
            }
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure throws ConfigurationErrorsException; a
        /// disabled configuration skips them all.
        /// </summary>
        public void Validate()
        {
            if (!Enabled)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(ServerName))
            {
                throw new ConfigurationErrorsException("Configuration missing: LDAP Server");
            }

            if (string.IsNullOrWhiteSpace(SearchFilter))
            {
                throw new ConfigurationErrorsException("Configuration missing: LDAP Search Filter");
            }

            if (SearchBase.Count == 0)
            {
                throw new ConfigurationErrorsException("Configuration missing: LDAP Search Base");
            }

            // User name and password are required only when a non-anonymous authentication mode is
            // set.
            if (Authentication != LdapAuthentication.Anonymous)
            {
                if (string.IsNullOrWhiteSpace(UserName))
                {
                    throw new ConfigurationErrorsException("Configuration missing: LDAP User Name");
                }

                if (string.IsNullOrWhiteSpace(Password))
                {
                    throw new ConfigurationErrorsException("Configuration missing: LDAP Password");
                }
            }
        }

        /// <summary>
        /// Returns the value's text via ToString, so a DWORD 1 reads as "1"; a null key, a missing
        /// value or a null result falls back to defaultValue.
        /// </summary>
        private static string Read(RegistryKey key, string keyName, string defaultValue = "")
        {
            return key?.GetValue(keyName, defaultValue)?.ToString() ?? defaultValue;
        }
    }
}
