/*
 * Instantiates copies of prefabs from Resources/Prefabs, loading each name once into a static
 * cache that both overloads share; the second overload places the copy at the given position and
 * rotation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityFramework.Utilites
{
    public class PrefabManager
    {
        private const string PrefabPath = "Prefabs/";
        static Dictionary<string, GameObject> _cache = new Dictionary<string, GameObject>();
        
        public static GameObject Instantiate(string name)
        {
            if (!_cache.ContainsKey(name))
            {
                // A name with no asset caches null, and Instantiate is then given that null.
                _cache[name] = Resources.Load<GameObject>(PrefabPath + name);
            }
            return UnityEngine.Object.Instantiate(_cache[name]);
        }

        public static GameObject Instantiate(string name, Vector3 position, Quaternion rotation)
        {
            if (!_cache.ContainsKey(name))
            {
                _cache[name] = Resources.Load<GameObject>(PrefabPath + name);
            }
            return (GameObject)UnityEngine.Object.Instantiate(_cache[name], position, rotation);
        }
    }
}
