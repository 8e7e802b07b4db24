// Stand-in for the Unity engine: UnityEngine.Resources (host-registered assets, Resources/ files beside the game), headless.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            if (Engine.Assets.TryGetValue(path, out var asset))
            {
                return asset as T;
            }
            if (typeof(T) != typeof(TextAsset))
            {
                return null;
            }
            // Only .bytes and .txt files are read; Unity also loads .json, .xml, .csv and other
            // text files.
            foreach (var extension in new[] { ".bytes", ".txt" })
            {
                var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
                if (File.Exists(file))
                {
                    return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) } as T;
                }
            }
            return null;
        }
    }
}
