// Replacement for System.DirectoryServices.Protocols, which Mono does not implement (LdapConnection's
// constructor throws NotImplementedException): only the members that LdapSearcher, LdapConnectivity and
// LdapAuthenticationExtensions use, handing on to Debian's OpenLDAP client library libldap-2.5.so.0.
// Binds anonymously or simply (Basic); LDAP errors throw LdapException with libldap's message.
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace System.DirectoryServices.Protocols
{
    /// <summary>
    /// The library's AuthType also has Sicily, Dpa, Msn, External and Kerberos. The five members
    /// kept here have the same numbers as in the library.
    /// </summary>
    public enum AuthType
    {
        Anonymous = 0,
        Basic = 1,
        Negotiate = 2,
        Ntlm = 3,
        Digest = 4
    }

    public delegate bool VerifyServerCertificateCallback(LdapConnection connection, X509Certificate certificate);

    public class LdapSessionOptions
    {
        public bool SecureSocketLayer { get; set; }
        public int ProtocolVersion { get; set; } = 3;
        // Only stored: libldap checks the server certificate itself, as TLS_REQCERT and TLS_CACERT
        // in ldap.conf say (by default against the system's CA certificates).
        public VerifyServerCertificateCallback VerifyServerCertificate { get; set; }
    }

    public class LdapException : Exception
    {
        public LdapException(int errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; }
    }

    public abstract class DirectoryConnection
    {
        public abstract DirectoryResponse SendRequest(DirectoryRequest request);
    }

    public class LdapConnection : DirectoryConnection, IDisposable
    {
        private const string LibLdap = "libldap-2.5.so.0";
        private const int LdapOptProtocolVersion = 0x11;
        private readonly string _server;
        private IntPtr _ld;

        // "host" or "host:port"; the connection is made by Bind.
        public LdapConnection(string server)
        {
            _server = server;
        }

        public AuthType AuthType { get; set; } = AuthType.Negotiate;
        public LdapSessionOptions SessionOptions { get; } = new LdapSessionOptions();

        // Basic binds with the user name as given (a DN for OpenLDAP); Anonymous ignores the credential.
        public void Bind(NetworkCredential credential)
        {
            if (AuthType != AuthType.Anonymous && AuthType != AuthType.Basic)
                throw new NotSupportedException(
                    $"Authentication {AuthType} is not supported by the OpenLDAP replacement of System.DirectoryServices.Protocols; use Basic or Anonymous");
            Check(ldap_initialize(out _ld, (SessionOptions.SecureSocketLayer ? "ldaps://" : "ldap://") + _server));
            var version = SessionOptions.ProtocolVersion;
            Check(ldap_set_option(_ld, LdapOptProtocolVersion, ref version));
            var basic = AuthType == AuthType.Basic;
            Check(ldap_simple_bind_s(_ld, basic ? credential?.UserName : null, basic ? credential?.Password : null));
        }

        /// <summary>
        /// This stub handles only SearchRequest, and any other request type throws
        /// InvalidCastException; the library also sends add, modify, delete and other requests. The
        /// library binds by itself on a first request with no bound session, but here Bind must
        /// come first, because only Bind opens the libldap session.
        /// </summary>
        public override DirectoryResponse SendRequest(DirectoryRequest request)
        {
            var search = (SearchRequest)request;
            var attributes = new string[search.Attributes.Count + 1];
            search.Attributes.CopyTo(attributes, 0);
            // The time limit goes to the server and bounds the wait here; zero means none.
            var timeout = search.TimeLimit > TimeSpan.Zero ? new[] { (long)search.TimeLimit.TotalSeconds, 0L } : null;
            var rc = ldap_search_ext_s(_ld, search.DistinguishedName, (int)search.Scope, search.Filter, attributes, 0,
                IntPtr.Zero, IntPtr.Zero, timeout, search.SizeLimit, out var result);
            try
            {
                // Any nonzero result code throws LdapException here, for example an unknown base
                // object or an exceeded size limit. The library throws DirectoryOperationException
                // for a failed operation result.
                Check(rc);
                var response = new SearchResponse();
                for (var entry = ldap_first_entry(_ld, result); entry != IntPtr.Zero; entry = ldap_next_entry(_ld, entry))
                {
                    var found = new SearchResultEntry { DistinguishedName = Take(ldap_get_dn(_ld, entry)) };
                    var name = ldap_first_attribute(_ld, entry, out var ber);
                    for (; name != IntPtr.Zero; name = ldap_next_attribute(_ld, entry, ber))
                    {
                        var values = ldap_get_values_len(_ld, entry, name);
                        var attribute = new DirectoryAttribute(Take(name));
                        // A NULL-terminated array of struct berval { ber_len_t bv_len; char *bv_val; }.
                        for (var i = 0; values != IntPtr.Zero && Marshal.ReadIntPtr(values, i * IntPtr.Size) != IntPtr.Zero; i++)
                        {
                            var value = Marshal.ReadIntPtr(values, i * IntPtr.Size);
                            var bytes = new byte[(long)Marshal.ReadIntPtr(value)];
                            Marshal.Copy(Marshal.ReadIntPtr(value, IntPtr.Size), bytes, 0, bytes.Length);
                            attribute.Values.Add(bytes);
                        }
                        if (values != IntPtr.Zero)
                            ldap_value_free_len(values);
                        found.Attributes[attribute.Name] = attribute;
                    }
                    ber_free(ber, 0);
                    response.Entries.Add(found);
                }
                return response;
            }
            finally
            {
                ldap_msgfree(result);
            }
        }

        public void Dispose()
        {
            if (_ld != IntPtr.Zero)
                ldap_unbind_ext_s(_ld, IntPtr.Zero, IntPtr.Zero);
            _ld = IntPtr.Zero;
        }

        private static void Check(int rc)
        {
            if (rc != 0)
                throw new LdapException(rc, Marshal.PtrToStringAnsi(ldap_err2string(rc)));
        }

        private static string Take(IntPtr text)
        {
            var result = Marshal.PtrToStringAnsi(text);
            ldap_memfree(text);
            return result;
        }

        [DllImport(LibLdap)] private static extern int ldap_initialize(out IntPtr ld, string uri);
        [DllImport(LibLdap)] private static extern int ldap_set_option(IntPtr ld, int option, ref int value);
        [DllImport(LibLdap)] private static extern int ldap_simple_bind_s(IntPtr ld, string dn, string password);
        [DllImport(LibLdap)] private static extern int ldap_search_ext_s(IntPtr ld, string @base, int scope, string filter,
            string[] attributes, int attributesOnly, IntPtr serverControls, IntPtr clientControls, long[] timeout,
            int sizeLimit, out IntPtr result);
        [DllImport(LibLdap)] private static extern IntPtr ldap_first_entry(IntPtr ld, IntPtr result);
        [DllImport(LibLdap)] private static extern IntPtr ldap_next_entry(IntPtr ld, IntPtr entry);
        [DllImport(LibLdap)] private static extern IntPtr ldap_get_dn(IntPtr ld, IntPtr entry);
        [DllImport(LibLdap)] private static extern IntPtr ldap_first_attribute(IntPtr ld, IntPtr entry, out IntPtr ber);
        [DllImport(LibLdap)] private static extern IntPtr ldap_next_attribute(IntPtr ld, IntPtr entry, IntPtr ber);
        [DllImport(LibLdap)] private static extern IntPtr ldap_get_values_len(IntPtr ld, IntPtr entry, IntPtr name);
        [DllImport(LibLdap)] private static extern void ldap_value_free_len(IntPtr values);
        [DllImport(LibLdap)] private static extern IntPtr ldap_err2string(int rc);
        [DllImport(LibLdap)] private static extern void ldap_memfree(IntPtr memory);
        [DllImport(LibLdap)] private static extern int ldap_msgfree(IntPtr message);
        [DllImport(LibLdap)] private static extern int ldap_unbind_ext_s(IntPtr ld, IntPtr serverControls, IntPtr clientControls);
        [DllImport("liblber-2.5.so.0")] private static extern void ber_free(IntPtr ber, int freeBuffer);
    }
}
