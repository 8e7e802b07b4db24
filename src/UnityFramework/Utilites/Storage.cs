/*
 * Keeps typed values in PlayerPrefs, each under Path.Combine(root, key), and tracks which keys
 * exist in an in-memory list that is persisted under root/__k__ as one '|'-joined string. Set
 * writes the value to PlayerPrefs at once, but the key list is written only by Save, so keys added
 * or removed since the last Save are not reflected in the stored list after a reload. Streams are
 * stored as Base64 bytes and other values as encrypted JSON through JsonHelper; Get consults only
 * the key list before reading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityFramework.Utilites.Json;
using UnityUtilities.Diagnostics;

namespace UnityFramework.Utilites
{
    public sealed class Storage
    {
        private const string KeyPathConstant = "__k__";
        private readonly string _root;
        private readonly string _keyPath;
        private readonly List<string> _keyList;
        private static Storage _shared;

        public Storage(string root)
        {
            _root = root;
            _keyPath = Path.Combine(_root, KeyPathConstant);
            if (PlayerPrefs.HasKey(_keyPath)) // check for existence of the keyslist
            {
                string keyList = PlayerPrefs.GetString(_keyPath);
                // The stored list is split on '|', so a key containing '|' comes back as two keys.
                _keyList = new List<string>(keyList.Split('|'));
            }
            else
            {
                _keyList = new List<string>();
            }
        }

        public static Storage Shared
        {
            get
            {
                if (_shared == null)
                {
                    // Created on first access with the root SharedStorage and reused after that.
                    _shared = new Storage("SharedStorage");
                }
                return _shared;
            }
        }

        /// <summary>
        /// Checks only the in-memory key list, not PlayerPrefs.
        /// </summary>
        public bool Contains(string key)
        {
            return _keyList.Contains(key);
        }

        public T Get<T>(string key)
        {
            return Get(key, default(T));
        }

        public T Get<T>(string key, T defaultValue)
        {
            if (!Contains(key))
            {
                return defaultValue;
            }
            else
            {
                // A read that fails to decode returns default(T), not defaultValue.
                return ReadFromIsolatedStorage<T>(key);
            }
        }

        public void Set<T>(string key, T value)
        {
            // A null value writes nothing, yet the key is still added to the list below.
            WriteToIsolatedStorage(key, value);

            if (!_keyList.Contains(key))
            {
                _keyList.Add(key);
            }
        }

        public void Remove(string key)
        {
            if (!_keyList.Contains(key))
            {
                return;
            }
            try
            {
                PlayerPrefs.DeleteKey(Path.Combine(_root, key));
                _keyList.Remove(key);
            }
            catch (Exception ex)
            {
                // oh well, couldn't remove it

            }
        }

        public void Clear()
        {
            // ToArray iterates a copy, since removing from the list while enumerating it would
            // throw.
            foreach (var key in _keyList.ToArray())
            {
                try
                {
                    PlayerPrefs.DeleteKey(Path.Combine(_root, key));
                    _keyList.Remove(key);
                }
                catch (Exception ex)
                {
                    // oh well, couldn't remove it
                }
            }
        }

        /// <summary>
        /// Commits changes to disk.
        /// </summary>
        public void Save()
        {
            // With an empty list this stores an empty string, which reads back through Split as
            // one empty key.
            PlayerPrefs.SetString(_keyPath, string.Join("|", _keyList.ToArray()));
            PlayerPrefs.Save();
        }

        private void WriteToIsolatedStorage(string key, object value)
        {
            var path = Path.Combine(_root, key);
            if (value == null)
            {
                return;
            }
            var type = value.GetType();
            // Stream and its direct subclasses, such as MemoryStream, are stored as raw bytes read
            // from the start of the stream. They are Base64 encoded and not encrypted. Everything
            // else goes through encrypted JSON. The stream must be seekable.
            if (type == typeof(Stream) || type.BaseType == typeof(Stream))
            {
                var aux = value as Stream;
                using (MemoryStream mem = new MemoryStream())
                {
                    // Copies in 4096-byte chunks until Read returns 0.
                    var buffer = new byte[1024 * 4];
                    aux.Seek(0, SeekOrigin.Begin);
                    int read;
                    while ((read = aux.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        mem.Write(buffer, 0, read);
                    }
                    var bytes = mem.ToArray();
                    PlayerPrefs.SetString(path, Convert.ToBase64String(bytes));
                }
            }
            else
            {
                PlayerPrefs.SetString(path, JsonHelper.ToEncryptedString(value));
            }
        }

        private T ReadFromIsolatedStorage<T>(string key)
        {
            var path = Path.Combine(_root, key);

            // prepare the Type parameter for the usage check
            Type type = typeof(T);

            // read the raw data from storage
            var rawValue = PlayerPrefs.GetString(path);

            try
            {
                // read object from the data
                if (type == typeof(Stream) || type.BaseType == typeof(Stream))
                {
                    MemoryStream mem = new MemoryStream(Convert.FromBase64String(rawValue));
                    mem.Seek(0, SeekOrigin.Begin);
                    object readvalue = mem;
                    // The cast succeeds for T of Stream or MemoryStream; any other Stream subclass
                    // fails here and ends in the catch.
                    return (T)readvalue;
                }
                else
                {
                    return JsonHelper.ParseFromEncrypted<T>(rawValue);
                }
            }
            catch (Exception ex)
            {
                // Bad Base64, decryption or JSON errors are logged and turned into default(T).
                Debugger.Error(ex.Message);
                return default(T);
            }
        }
    }
}
