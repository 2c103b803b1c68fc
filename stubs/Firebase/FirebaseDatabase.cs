// Stands in for the Firebase Realtime Database: a JSON tree kept in the file GAME_DATABASE_FILE (in memory when unset).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        public static FirebaseDatabase DefaultInstance { get; } = new FirebaseDatabase();

        public DatabaseReference RootReference { get; } = new DatabaseReference(new string[0]);

        private static JObject tree;
        private static string file;

        // Read at first use, and again when GAME_DATABASE_FILE names another file.
        internal static JObject Tree()
        {
            string name = Environment.GetEnvironmentVariable("GAME_DATABASE_FILE");
            if (tree == null || name != file)
            {
                file = name;
                tree = (file != null && File.Exists(file) ? Parse(File.ReadAllText(file)) as JObject : null) ?? new JObject();
            }
            return tree;
        }

        internal static void Store(JObject root)
        {
            tree = root;
            if (file != null)
                File.WriteAllText(file, root.ToString());
        }

        // Strings that look like dates stay strings.
        internal static JToken Parse(string json)
        {
            var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None };
            return JToken.ReadFrom(reader);
        }
    }

    public class DatabaseReference
    {
        private readonly string[] path;

        internal DatabaseReference(string[] path)
        {
            this.path = path;
        }

        public DatabaseReference Child(string pathString)
        {
            return new DatabaseReference(path.Concat(pathString.Split('/', StringSplitOptions.RemoveEmptyEntries)).ToArray());
        }

        /// <summary>
        /// The tree is already changed when this returns and the task is already complete, unlike
        /// the Firebase SDK, which sends the write to the server and completes the task later.
        /// </summary>
        public Task SetRawJsonValueAsync(string json)
        {
            JToken value = string.IsNullOrEmpty(json) ? null : FirebaseDatabase.Parse(json);
            FirebaseDatabase.Store(Set(FirebaseDatabase.Tree(), 0, value) as JObject ?? new JObject());
            return Task.CompletedTask;
        }

        // Returns the node that replaces `node`, or null when it is left empty (empty parents are pruned).
        private JToken Set(JToken node, int i, JToken value)
        {
            if (i == path.Length)
                return value;
            JObject obj = node as JObject ?? new JObject();
            JToken child = Set(obj[path[i]], i + 1, value);
            if (child == null)
                obj.Remove(path[i]);
            else if (child.Parent == null)
                obj[path[i]] = child;
            return obj.Count == 0 ? null : obj;
        }

        /// <summary>
        /// Reads the local tree and completes at once, unlike the SDK, which may fetch the value
        /// from the server before the task completes.
        /// </summary>
        public Task<DataSnapshot> GetValueAsync()
        {
            JToken node = FirebaseDatabase.Tree();
            foreach (string key in path)
                node = (node as JObject)?[key];
            return Task.FromResult(new DataSnapshot(path.LastOrDefault(), node?.DeepClone()));
        }
    }

    public class DataSnapshot
    {
        private readonly JToken value;

        internal DataSnapshot(string key, JToken value)
        {
            Key = key;
            this.value = value;
        }

        public string Key { get; }

        public IEnumerable<DataSnapshot> Children => value is JObject obj
            ? obj.Properties().OrderBy(p => p.Name, StringComparer.Ordinal).Select(p => new DataSnapshot(p.Name, p.Value))
            : Enumerable.Empty<DataSnapshot>();

        public string GetRawJsonValue()
        {
            return value?.ToString(Formatting.None);
        }
    }
}
