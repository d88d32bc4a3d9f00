/*
 * Maps the configuration's LdapAuthentication choice onto the AuthType enum of
 * System.DirectoryServices.Protocols, one case per member, so LdapSearcher can set
 * LdapConnection.AuthType from it.
 */
using System;
using System.DirectoryServices.Protocols;


namespace Garrato.Office.AddressBookReplicator.Configuration
{
   public static class LdapAuthenticationExtensions
   {
      public static AuthType ToLdapAuthType(this LdapAuthentication authType)
      {
         switch (authType)
         {
            case LdapAuthentication.Anonymous:
               return AuthType.Anonymous;
            case LdapAuthentication.Basic:
               return AuthType.Basic;
            case LdapAuthentication.Digest:
               return AuthType.Digest;
            case LdapAuthentication.Ntlm:
               return AuthType.Ntlm;
            case LdapAuthentication.Negotiate:
               return AuthType.Negotiate;
            default:
               // Any value outside the five named cases, such as an integer cast into the enum,
               // throws instead of falling back to a default.
               throw new ArgumentOutOfRangeException(nameof(authType), authType, null);
         }
      }
   }
}
