// Stand-in for the document-management web service that Api (src/Api.cs) calls, written from
// what Api sends and reads. It keeps items and documents in memory; its users, databases and
// entity types come from a JSON settings file. Errors are an HTTP status with a one-line text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace Stubs.Server
{
    public class StandInServer
    {
        private class Item
        {
            public string Db;
            public string Type;
            public int Oid;
            public JsonObject Json;
            public byte[] Bytes;
        }

        private class Failure : Exception
        {
            public readonly int Status;
            public Failure(int status, string message) : base(message) { Status = status; }
        }

        private static readonly string[] QueryWords = { "sort", "desc", "start-index", "max-results", "alt" };

        private readonly HttpListener _listener = new HttpListener();
        private readonly int _prefixSegments;
        private readonly JsonNode _settings;
        private readonly Dictionary<string, JsonObject> _tokens = new Dictionary<string, JsonObject>();
        private readonly List<Item> _items = new List<Item>();
        private int _nextOid = 1;

        public StandInServer(string prefix, string settingsFile)
        {
            _listener.Prefixes.Add(prefix);
            _prefixSegments = Segments(new Uri(prefix).AbsolutePath).Length;
            _settings = JsonNode.Parse(File.ReadAllText(settingsFile), null, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip });
        }

        public void Start()
        {
            _listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try { context = _listener.GetContext(); }
                    catch (Exception) { return; }
                    Handle(context);
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private static string[] Segments(string path)
        {
            return path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private void Handle(HttpListenerContext context)
        {
            object reply;
            try
            {
                reply = Route(context.Request, Segments(context.Request.Url.AbsolutePath).Skip(_prefixSegments).ToArray(), context.Response);
            }
            catch (Failure f)
            {
                context.Response.StatusCode = f.Status;
                reply = f.Message;
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                reply = e.Message.Split('\n')[0];
            }
            context.Response.ContentType = reply is byte[] ? "application/octet-stream" : reply is JsonNode ? "application/json" : "text/plain";
            byte[] body = reply as byte[] ?? Encoding.UTF8.GetBytes(reply is JsonNode json ? json.ToJsonString() : (string)reply);
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private object Route(HttpListenerRequest request, string[] path, HttpListenerResponse response)
        {
            string method = request.HttpMethod;
            if (method == "POST" && path is ["signin", "post.ashx"])
            {
                return SignIn(request.Headers["username"], request.Headers["password"]);
            }
            string token = request.Headers["Consumer-Token"] ?? "";
            if (!_tokens.TryGetValue(token, out JsonObject user))
            {
                throw new Failure(401, "Unknown or signed-out Consumer-Token.");
            }
            switch (path)
            {
                case ["signout", "post.ashx"] when method == "POST":
                    _tokens.Remove(token);
                    return "Signed out.";
                case ["database", "all", "full", "get.ashx"] when method == "GET":
                    return ListDatabases(request.QueryString["start-index"], request.QueryString["max-results"]);
                case ["entitymetadata", var db, "all", _, "get.ashx"] when method == "GET":
                    return ListEntities(db, request.QueryString["iscustomentity"]);
                case ["upload", "document", var db, "post.ashx"] when method == "POST":
                    return Upload(db, request, user);
                case ["download", "document", var db, var id, "get.ashx"] when method == "GET":
                    Item document = Find(db, "document", id);
                    response.AddHeader("Content-Disposition", "attachment; filename=" + document.Json["title"]);
                    return document.Bytes;
                case [var type, var db, "all", _, "get.ashx"] when method == "GET":
                    return ListItems(db, type, request.QueryString);
                case [var type, var db, "all", "full", "post.ashx"] when method == "POST":
                    return Add(db, type, ReadText(request), user);
                case [var type, var db, "all", "full", var id, "put.ashx"] when method == "PUT":
                    Item changed = Find(db, type, id);
                    SetAttributes(changed, ParseAttributes(Entity(db, type), type, ReadText(request)));
                    changed.Json["modifiedby"] = Principal(user);
                    changed.Json["modifieddate"] = DateTime.UtcNow.ToString("s");
                    return $"Updated {type} {id}.";
                case [var type, var db, "all", "full", var id, "delete.ashx"] when method == "DELETE":
                    _items.Remove(Find(db, type, id));
                    return $"Deleted {type} {id}.";
                default:
                    throw new Failure(404, $"No such call: {method} {request.Url.AbsolutePath}");
            }
        }

        private string SignIn(string login, string password)
        {
            JsonObject user = _settings["users"].AsArray().Select(u => u.AsObject())
                .FirstOrDefault(u => (string)u["login"] == login && (string)u["password"] == password);
            if (user == null)
            {
                throw new Failure(401, "Wrong user name or password.");
            }
            string token = Guid.NewGuid().ToString("N");
            _tokens[token] = user;
            return token;
        }

        private JsonObject ListDatabases(string startIndex, string maxResults)
        {
            int start = Number(startIndex), max = Number(maxResults);
            JsonNode[] page = _settings["databases"].AsArray().Skip(start - 1).Take(max).Select(d => d.DeepClone()).ToArray();
            return new JsonObject { ["databases"] = new JsonArray(page), ["summary"] = Summary("databases", "database", start, max, page.Length) };
        }

        private JsonObject ListEntities(string db, string isCustomEntity)
        {
            JsonNode[] entities = Database(db)["entities"].AsArray()
                .Where(e => isCustomEntity == null || string.Equals((string)e["iscustomentity"], isCustomEntity, StringComparison.OrdinalIgnoreCase))
                .Select(e => e.DeepClone()).ToArray();
            return new JsonObject { ["entities"] = new JsonArray(entities), ["summary"] = Summary("entities", "entity", 1, entities.Length, entities.Length) };
        }

        private JsonObject ListItems(string db, string type, System.Collections.Specialized.NameValueCollection query)
        {
            JsonObject entity = Entity(db, type);
            IEnumerable<Item> found = _items.Where(i => i.Db == db && i.Type == type);
            foreach (string name in query.AllKeys.Where(k => k != null && !QueryWords.Contains(k)))
            {
                found = found.Where(i => Value(i, name) == query[name]);
            }
            string sort = query["sort"];
            Func<Item, string> key = i => string.IsNullOrEmpty(sort) ? i.Oid.ToString() : Value(i, sort);
            Comparer<string> byValue = Comparer<string>.Create(CompareValues);
            found = string.Equals(query["desc"], "true", StringComparison.OrdinalIgnoreCase) ? found.OrderByDescending(key, byValue) : found.OrderBy(key, byValue);
            int start = Number(query["start-index"]), max = Number(query["max-results"]);
            return Listed(entity, found.Skip(start - 1).Take(max).Select(i => i.Json.DeepClone()).ToArray(), start, max);
        }

        private JsonObject Add(string db, string type, string body, JsonObject user)
        {
            JsonObject entity = Entity(db, type);
            List<JsonObject> attributes = ParseAttributes(entity, type, body);
            Item item = NewItem(db, type, user, null);
            SetAttributes(item, attributes);
            return Added(entity, item);
        }

        private JsonObject Upload(string db, HttpListenerRequest request, JsonObject user)
        {
            JsonObject entity = Entity(db, "document");
            string fileName = request.Headers["Upload-Content-FileName"] ?? throw new Failure(400, "No Upload-Content-FileName header.");
            Item item = NewItem(db, "document", user, fileName);
            using (MemoryStream bytes = new MemoryStream())
            {
                request.InputStream.CopyTo(bytes);
                item.Bytes = bytes.ToArray();
            }
            return Added(entity, item);
        }

        private Item NewItem(string db, string type, JsonObject user, string title)
        {
            int oid = _nextOid++;
            string now = DateTime.UtcNow.ToString("s");
            Item item = new Item
            {
                Db = db,
                Type = type,
                Oid = oid,
                Json = new JsonObject
                {
                    ["oid"] = oid,
                    ["title"] = title ?? type + " " + oid,
                    ["creator"] = Principal(user),
                    ["modifiedby"] = Principal(user),
                    ["owner"] = Principal(user),
                    ["createddate"] = now,
                    ["modifieddate"] = now,
                    ["extendedattributes"] = new JsonArray(),
                },
            };
            _items.Add(item);
            return item;
        }

        private JsonObject Added(JsonObject entity, Item item)
        {
            JsonObject added = new JsonObject { ["oid"] = item.Oid, ["name"] = item.Json["title"].DeepClone() };
            return Listed(entity, new JsonNode[] { added }, 1, 1);
        }

        private static JsonObject Listed(JsonObject entity, JsonNode[] page, int start, int max)
        {
            return new JsonObject
            {
                [(string)entity["collectionname"]] = new JsonArray(page),
                ["summary"] = Summary("entityitems", (string)entity["name"], start, max, page.Length),
            };
        }

        private static JsonObject Summary(string listType, string itemType, int start, int max, int returned)
        {
            return new JsonObject { ["listtype"] = listType, ["listitemtype"] = itemType, ["startindex"] = start, ["maxresults"] = max, ["returned"] = returned };
        }

        private static JsonObject Principal(JsonObject user)
        {
            JsonObject principal = user.DeepClone().AsObject();
            principal.Remove("password");
            principal["type"] = 18;
            return principal;
        }

        private JsonObject Database(string db)
        {
            return _settings["databases"].AsArray().Select(d => d.AsObject()).FirstOrDefault(d => d["oid"].ToString() == db)
                ?? throw new Failure(404, $"No database {db}.");
        }

        private JsonObject Entity(string db, string type)
        {
            return Database(db)["entities"].AsArray().Select(e => e.AsObject()).FirstOrDefault(e => (string)e["name"] == type)
                ?? throw new Failure(404, $"No entity type {type} in database {db}.");
        }

        private Item Find(string db, string type, string id)
        {
            Entity(db, type);
            return _items.FirstOrDefault(i => i.Db == db && i.Type == type && i.Oid.ToString() == id)
                ?? throw new Failure(404, $"No {type} {id} in database {db}.");
        }

        /// <summary>
        /// Reads the body that Api's indexingDataObjectToXml writes, each attribute checked
        /// against the entity type's declaration.
        /// </summary>
        private static List<JsonObject> ParseAttributes(JsonObject entity, string type, string body)
        {
            XElement root = null;
            try
            {
                root = XElement.Parse(body);
            }
            catch (XmlException)
            {
            }
            if (root?.Name != type || root.Element("extended_attributes") == null)
            {
                throw new Failure(400, $"The body is not the XML of an item of type {type}.");
            }
            List<JsonObject> attributes = new List<JsonObject>();
            foreach (XElement attribute in root.Element("extended_attributes").Elements("attribute"))
            {
                string name = (string)attribute.Attribute("name");
                JsonNode declared = entity["attributes"].AsArray().FirstOrDefault(a => (string)a["name"] == name)
                    ?? throw new Failure(400, $"The entity type {type} has no attribute {name}.");
                attributes.Add(new JsonObject { ["name"] = name, ["type"] = declared["type"].DeepClone(), ["valuetype"] = declared["valuetype"].DeepClone(), ["value"] = attribute.Value });
            }
            return attributes;
        }

        private static void SetAttributes(Item item, List<JsonObject> attributes)
        {
            JsonArray current = item.Json["extendedattributes"].AsArray();
            foreach (JsonObject attribute in attributes)
            {
                JsonNode old = current.FirstOrDefault(a => (string)a["name"] == (string)attribute["name"]);
                if (old != null)
                {
                    current.Remove(old);
                }
                current.Add(attribute);
            }
        }

        private static string Value(Item item, string name)
        {
            return (string)item.Json["extendedattributes"].AsArray().FirstOrDefault(a => (string)a["name"] == name)?["value"];
        }

        private static int CompareValues(string a, string b)
        {
            if (decimal.TryParse(a, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal x) && decimal.TryParse(b, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal y))
            {
                return x.CompareTo(y);
            }
            return string.CompareOrdinal(a, b);
        }

        private static int Number(string text)
        {
            return int.TryParse(text, out int n) ? n : throw new Failure(400, $"'{text}' is not a number.");
        }

        private static string ReadText(HttpListenerRequest request)
        {
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
