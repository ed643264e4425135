// Stand-in for Windows Phone's IsolatedStorageSettings, the app's key-value store. Its values live
// in one file of the app's isolated store (IsolatedStorageFile is .NET's own), so a value saved
// once is read back after a restart. A value set or added waits in memory until Save writes it;
// reads see the file with those waiting values over it.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        private const string SETTINGS_FILE = "__ApplicationSettings";
        private static readonly IsolatedStorageSettings applicationSettings = new IsolatedStorageSettings();
        private readonly Dictionary<string, object> unsaved = new Dictionary<string, object>();

        private IsolatedStorageSettings()
        {
        }

        /// <summary>
        /// The one store of the app.
        /// </summary>
        public static IsolatedStorageSettings ApplicationSettings
        {
            get { return applicationSettings; }
        }

        public bool Contains(string key)
        {
            return load().ContainsKey(key);
        }

        public object this[string key]
        {
            get { return load()[key]; }
            set { unsaved[key] = value; }
        }

        /// <summary>
        /// Throws on a key the store already holds.
        /// </summary>
        public void Add(string key, object value)
        {
            if (Contains(key))
            {
                throw new ArgumentException("An element with the same key already exists.", "key");
            }
            unsaved[key] = value;
        }

        /// <summary>
        /// Writes every value with its type, so that an enum comes back as its enum type.
        /// </summary>
        public void Save()
        {
            var settings = new XElement("settings", load().Select(entry => new XElement("setting",
                new XAttribute("key", entry.Key),
                new XAttribute("type", entry.Value.GetType().AssemblyQualifiedName),
                System.Convert.ToString(entry.Value, CultureInfo.InvariantCulture))));
            using (var file = IsolatedStorageFile.GetUserStoreForApplication())
            {
                using (var stream = new IsolatedStorageFileStream(SETTINGS_FILE, FileMode.Create, file))
                {
                    settings.Save(stream);
                }
            }
            unsaved.Clear();
        }

        private Dictionary<string, object> load()
        {
            var values = new Dictionary<string, object>();
            using (var file = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (file.FileExists(SETTINGS_FILE))
                {
                    using (var stream = new IsolatedStorageFileStream(SETTINGS_FILE, FileMode.Open, file))
                    {
                        foreach (XElement setting in XElement.Load(stream).Elements())
                        {
                            Type type = Type.GetType((string)setting.Attribute("type"), true);
                            values[(string)setting.Attribute("key")] = type.IsEnum
                                ? Enum.Parse(type, setting.Value)
                                : System.Convert.ChangeType(setting.Value, type, CultureInfo.InvariantCulture);
                        }
                    }
                }
            }
            foreach (var entry in unsaved)
            {
                values[entry.Key] = entry.Value;
            }
            return values;
        }
    }
}
