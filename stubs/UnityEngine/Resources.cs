// Stand-in for Unity (not the engine itself): assets read from the game's Resources folder,
// copied beside the build; sound only logs the clip it plays.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            // In this stub it only logs the clip's name, unlike Unity, which plays the clip
            // through this source.
            Debug.Log("Sound " + clip.name);
        }
    }

    public static class Resources
    {
        static string Folder(string path)
        {
            return Path.Combine(AppContext.BaseDirectory, "Resources", path);
        }

        /// <summary>The asset at path (forward slashes, no extension); null when there is none.</summary>
        public static Object Load(string path)
        {
            string name = Path.GetFileName(path);
            return LoadAll<Object>(Path.GetDirectoryName(path))
                .FirstOrDefault(asset => asset.name == name);
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        public static T[] LoadAll<T>(string folder) where T : Object
        {
            string dir = Folder(folder);
            if (!Directory.Exists(dir))
            {
                return new T[0];
            }
            return Directory.GetFiles(dir).OrderBy(file => file, StringComparer.Ordinal)
                .Select(Read).OfType<T>().ToArray();
        }

        /// <summary>
        /// In this stub nothing is unloaded, unlike Unity, which frees assets that are no longer
        /// referenced.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }

        static Object Read(string file)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file))
            {
                case ".wav":
                    return new AudioClip { name = name };
                case ".png":
                    return new Sprite { name = name };
                default:
                    return new TextAsset { name = name, text = File.ReadAllText(file) };
            }
        }
    }
}
