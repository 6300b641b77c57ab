using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace Machan_CommonLib
{
    /// <summary>
    /// A set of named values and its JSON text. Numbers read back as long or double, objects as
    /// JObject; a converter stored as a value is written as an object holding "Item".
    /// </summary>
    public class JsonConverter
    {
        private string message = "{}";

        public Dictionary<string, object> Item { get; } = new Dictionary<string, object>();

        [Newtonsoft.Json.JsonIgnore]
        public string Text
        {
            get { return Newtonsoft.Json.JsonConvert.SerializeObject(Item); }
            set
            {
                message = value;
                DivideTransact_Message();
            }
        }

        public void Clear()
        {
            Item.Clear();
        }

        public bool ContainsKey(string key)
        {
            return Item.ContainsKey(key);
        }

        /// <summary>
        /// Divides the JSON message last set through Text into Item.
        /// </summary>
        public void DivideTransact_Message()
        {
            Item.Clear();
            foreach (var property in ((JObject)Parse(message)).Properties())
            {
                Item[property.Name] = ValueOf(property.Value);
            }
        }

        internal static JToken Parse(string json)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<JToken>(json, new Newtonsoft.Json.JsonSerializerSettings { DateParseHandling = Newtonsoft.Json.DateParseHandling.None });
        }

        internal static object ValueOf(JToken token)
        {
            return token is JValue value ? value.Value : token;
        }
    }

    /// <summary>
    /// A list of values and its JSON text, read back as JsonConverter reads its values.
    /// </summary>
    public class JsonListConverter
    {
        public List<object> Item { get; } = new List<object>();

        [Newtonsoft.Json.JsonIgnore]
        public string Text
        {
            get { return Newtonsoft.Json.JsonConvert.SerializeObject(Item); }
            set
            {
                Item.Clear();
                foreach (var token in (JArray)JsonConverter.Parse(value))
                {
                    Item.Add(JsonConverter.ValueOf(token));
                }
            }
        }

        public void Clear()
        {
            Item.Clear();
        }
    }

    public static class Machan_Components
    {
        /// <summary>
        /// Asks for a folder, starting at path. Returns the chosen folder, or "false" on cancel.
        /// </summary>
        public static string SelectDirectory(string path, string description)
        {
            using (var dialog = new FolderBrowserDialog { SelectedPath = path, Description = description })
            {
                return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : "false";
            }
        }
    }
}
