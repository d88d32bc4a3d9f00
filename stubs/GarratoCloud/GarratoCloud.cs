// Stand-in for the Garrato Cloud service, which cannot be had here: a small HTTP server with the two
// endpoints the replicator calls, for one account.
//   mono GarratoCloud.exe --prefix http://127.0.0.1:PORT/ --user NAME --password PASS
// POST /connect/token (form: grant_type=password, username, password) issues a new random bearer
// token; POST /api/v1/company/addressbook (JSON address book, bearer token required) compares the
// book with the one kept from the previous upload (entries matched by Mail, ignoring case), answers
// the counts of added, updated and deleted entries with a log line for each, and keeps the new book.
// Prints "Listening on PREFIX" once it answers, then one line for each request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GarratoCloud
{
    public static class Program
    {
        private static readonly HashSet<string> Tokens = new HashSet<string>();
        private static Dictionary<string, JObject> _book = new Dictionary<string, JObject>(StringComparer.OrdinalIgnoreCase);

        public static void Main(string[] args)
        {
            string Arg(string name) => args[Array.IndexOf(args, name) + 1];
            string prefix = Arg("--prefix"), user = Arg("--user"), password = Arg("--password");

            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine($"Listening on {prefix}");

            while (true)
            {
                var context = listener.GetContext();
                var request = context.Request;
                string body;
                using (var reader = new StreamReader(request.InputStream, request.ContentEncoding))
                {
                    body = reader.ReadToEnd();
                }

                int status;
                object answer;
                if (request.HttpMethod != "POST")
                {
                    (status, answer) = (404, new { error = "not_found" });
                }
                else if (request.Url.AbsolutePath == "/connect/token")
                {
                    (status, answer) = Token(body, user, password);
                }
                else if (request.Url.AbsolutePath == "/api/v1/company/addressbook")
                {
                    (status, answer) = AddressBook(request.Headers["Authorization"], body);
                }
                else
                {
                    (status, answer) = (404, new { error = "not_found" });
                }

                Console.WriteLine($"{request.HttpMethod} {request.Url.AbsolutePath} {status}");
                var bytes = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private static (int, object) Token(string body, string user, string password)
        {
            var form = body.Split('&').Select(p => p.Split(new[] { '=' }, 2))
                .ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "");
            string Field(string name) => form.TryGetValue(name, out var value) ? value : null;

            if (Field("grant_type") != "password" || Field("username") != user || Field("password") != password)
            {
                return (400, new { error = "invalid_grant", error_description = "Invalid user name or password" });
            }

            var token = Guid.NewGuid().ToString("N");
            Tokens.Add(token);
            return (200, new { access_token = token, token_type = "Bearer", expires_in = "3600" });
        }

        private static (int, object) AddressBook(string authorization, string body)
        {
            if (authorization == null || !authorization.StartsWith("Bearer ") || !Tokens.Contains(authorization.Substring(7)))
            {
                return (401, new { error = "invalid_token" });
            }

            JArray entries;
            try
            {
                entries = JArray.Parse(body);
            }
            catch (JsonException e)
            {
                return (400, new { error = "invalid_request", error_description = e.Message });
            }

            var book = new Dictionary<string, JObject>(StringComparer.OrdinalIgnoreCase);
            foreach (var entry in entries.OfType<JObject>().Where(e => !string.IsNullOrEmpty((string)e["Mail"])))
            {
                book[(string)entry["Mail"]] = entry;
            }

            var log = new List<string>();
            ulong added = 0, updated = 0, deleted = 0;
            foreach (var pair in book)
            {
                if (!_book.TryGetValue(pair.Key, out var old))
                {
                    added++;
                    log.Add($"Added {pair.Key}");
                }
                else if (!JToken.DeepEquals(old["DisplayName"], pair.Value["DisplayName"]) || !JToken.DeepEquals(old["Fields"], pair.Value["Fields"]))
                {
                    updated++;
                    log.Add($"Updated {pair.Key}");
                }
            }

            foreach (var mail in _book.Keys.Where(m => !book.ContainsKey(m)))
            {
                deleted++;
                log.Add($"Deleted {mail}");
            }

            _book = book;
            return (200, new { ImportLog = log, EntriesAdded = added, EntriesUpdated = updated, EntriesDeleted = deleted });
        }
    }
}
