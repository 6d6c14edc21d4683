// Stands in for the Unity engine: Resources, loading the game's data files from a Resources folder.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Load("Dir/name") reads the file Folder/Dir/name.* (any extension) as a TextAsset; null when there is none.
    /// </summary>
    public static class Resources
    {
        /// <summary>The game's Resources folder: "Resources" beside the running program.</summary>
        public static string Folder { get; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            var directory = Path.Combine(Folder, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(directory)) return null;
            var file = Directory.GetFiles(directory, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault();
            if (file == null) return null;
            return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }

    /// <summary>A text or binary file of the game's data.</summary>
    public class TextAsset : Object
    {
        readonly byte[] _bytes;

        internal TextAsset(byte[] bytes)
        {
            _bytes = bytes;
        }

        public string text { get { return Encoding.UTF8.GetString(_bytes); } }
    }
}
