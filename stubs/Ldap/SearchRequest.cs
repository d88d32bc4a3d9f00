// Part of the replacement for System.DirectoryServices.Protocols (see LdapConnection.cs): the search
// request and response types that LdapSearcher uses.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;

namespace System.DirectoryServices.Protocols
{
    public enum SearchScope
    {
        Base = 0,
        OneLevel = 1,
        Subtree = 2
    }

    public abstract class DirectoryRequest
    {
    }

    public abstract class DirectoryResponse
    {
    }

    public class SearchRequest : DirectoryRequest
    {
        public string DistinguishedName { get; set; }
        public string Filter { get; set; }
        public SearchScope Scope { get; set; } = SearchScope.Subtree;
        public int SizeLimit { get; set; }
        public TimeSpan TimeLimit { get; set; }
        public StringCollection Attributes { get; } = new StringCollection();
    }

    public class SearchResponse : DirectoryResponse
    {
        public List<SearchResultEntry> Entries { get; } = new List<SearchResultEntry>();
    }

    public class SearchResultEntry
    {
        public string DistinguishedName { get; set; }
        /// <summary>
        /// An attribute name that is not present throws KeyNotFoundException here. The library's
        /// SearchResultAttributeCollection gives null instead.
        /// </summary>
        public Dictionary<string, DirectoryAttribute> Attributes { get; } =
            new Dictionary<string, DirectoryAttribute>(StringComparer.OrdinalIgnoreCase);
    }

    public class DirectoryAttribute
    {
        private static readonly UTF8Encoding StrictUtf8 = new UTF8Encoding(false, true);

        public DirectoryAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
        internal List<byte[]> Values { get; } = new List<byte[]>();
        public int Count => Values.Count;

        // A value that is valid UTF-8 without NUL is text (a string), any other is binary (byte[]).
        public object this[int index]
        {
            get
            {
                try
                {
                    var text = StrictUtf8.GetString(Values[index]);
                    if (text.IndexOf('\0') < 0)
                        return text;
                }
                catch (ArgumentException)
                {
                }
                return Values[index];
            }
        }

        /// <summary>
        /// Any type other than byte[] gives strings here. The library throws ArgumentException for
        /// a type that is neither string nor byte[].
        /// </summary>
        public object[] GetValues(Type valuesType)
        {
            return valuesType == typeof(byte[])
                ? Values.ToArray<object>()
                : Values.Select(value => (object)Encoding.UTF8.GetString(value)).ToArray();
        }
    }
}
