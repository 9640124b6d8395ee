/*
 * Unity engine stand-in: screen, application, saved preferences, JSON, resources, textures and the
 * screenshot path. Nothing renders: textures hold blank pixels, but a PNG written is a real PNG.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1920 by 1080 in this stub, unlike Unity, which reports the real
        /// screen size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum RuntimePlatform { OSXEditor, WindowsEditor, LinuxPlayer, Android }

    public enum ThreadPriority { Low, BelowNormal, Normal, High }

    public static class Application
    {
        public static ThreadPriority backgroundLoadingPriority;

        public static string dataPath { get { return Path.Combine(Engine.DataFolder, "Data"); } }
        /// <summary>
        /// This is always LinuxPlayer in this stub, whatever the machine, unlike Unity, which
        /// reports the platform it is running on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        /// <summary>No browser here: the address is printed.</summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        /// <summary>
        /// Here Quit ends the process at once with code 0, unlike Unity, which ignores Quit in the
        /// editor.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("Quit");
            Console.Out.Flush();
            Environment.Exit(0);
        }
    }

    /// <summary>Preferences kept in prefs.json in the data folder.</summary>
    public static class PlayerPrefs
    {
        private static readonly string FilePath = Path.Combine(Engine.DataFolder, "prefs.json");
        private static Dictionary<string, string> _values;

        private static Dictionary<string, string> Values
        {
            get
            {
                return _values ?? (_values = File.Exists(FilePath)
                    ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
                    : new Dictionary<string, string>());
            }
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value) { Values[key] = value; }

        public static void Save()
        {
            Directory.CreateDirectory(Engine.DataFolder);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values));
        }
    }

    /// <summary>Public and [SerializeField] fields, as Unity serializes them; hands on to Newtonsoft.Json.</summary>
    public static class JsonUtility
    {
        private class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                    .Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                return property;
            }
        }

        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnly(),
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj, Settings); }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite, Settings);
        }
    }

    public class Sprite : Object { }

    /// <summary>Loads from the game's Resources folder, copied beside the program.</summary>
    public static class Resources
    {
        /// <summary>
        /// Only a Sprite backed by a PNG under Resources is found, and every other type gives null
        /// in this stub, unlike Unity, which loads any asset type.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (typeof(T) != typeof(Sprite) || !File.Exists(file)) return null;
            return (T)(Object)new Sprite { name = Path.GetFileName(path) };
        }
    }

    #region Textures

    public enum TextureFormat { RGB24, ARGB32 }

    public enum RenderTextureFormat { Default, ARGB32, RGB565 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }

        /// <summary>RGB pixels; blank, as nothing renders here.</summary>
        internal byte[] Pixels;

        protected Texture(int width, int height)
        {
            this.width = width;
            this.height = height;
            Pixels = new byte[width * height * 3];
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : base(width, height) { }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : base(width, height) { }

        /// <summary>Copies from the active render texture, else from the (blank) screen.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            byte[] from = RenderTexture.active != null ? RenderTexture.active.Pixels : new byte[Screen.width * Screen.height * 3];
            int fromWidth = RenderTexture.active != null ? RenderTexture.active.width : Screen.width;
            int fromHeight = from.Length / 3 / fromWidth;
            int w = Math.Min((int)source.width, Math.Min(width - destX, fromWidth - (int)source.x));
            for (int row = 0; row < (int)source.height && row + destY < height && row + (int)source.y < fromHeight; row++)
                Array.Copy(from, (((int)source.y + row) * fromWidth + (int)source.x) * 3, Pixels, ((destY + row) * width + destX) * 3, w * 3);
        }

        public byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(Pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlue, png);
            return png.ToArray();
        }
    }

    #endregion
}
