/*
 * Turns the engine's media request JSON into an ID and a Path, which four request kinds share;
 * hyperlink and wiki requests can also be built from values directly, and EONQWiki writes its pair
 * back as JSON.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LorveVio.SharedComponent.Model.Media
{
    /// <summary>
    /// A read-only media request from the engine: the JSON object {"ID": guid, "Path": location}.
    /// </summary>
    public abstract class EONMediaRequest
    {
        protected EONMediaRequest(string json)
        {
            // JObject.Parse throws when the text is not a JSON object, so no half-filled request
            // is built.
            JObject request = JObject.Parse(json);
            ID = (Guid?)request["ID"] ?? Guid.Empty;
            // A missing "Path" leaves Path null.
            Path = (string)request["Path"];
        }

        protected EONMediaRequest(Guid id, string path)
        {
            ID = id;
            Path = path;
        }

        public Guid ID { get; private set; }

        public string Path { get; private set; }
    }

    public class EONHyperlink : EONMediaRequest
    {
        public EONHyperlink(string json) : base(json) { }

        public EONHyperlink(Guid id, string path) : base(id, path) { }
    }

    public class EONWiki : EONMediaRequest
    {
        public EONWiki(string json) : base(json) { }

        public EONWiki(Guid id, string path) : base(id, path) { }
    }

    public class EONYoutube : EONMediaRequest
    {
        public EONYoutube(string json) : base(json) { }
    }

    public class EONQWiki : EONMediaRequest
    {
        public EONQWiki(string json) : base(json) { }

        public string ToJSONString()
        {
            // Formatting.None writes the object on one line without whitespace.
            return new JObject(new JProperty("ID", ID), new JProperty("Path", Path)).ToString(Formatting.None);
        }
    }
}
