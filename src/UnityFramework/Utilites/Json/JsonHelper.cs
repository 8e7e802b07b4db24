/*
 * Converts objects to JSON text and back through JsonConverter, with an encrypted variant that
 * UTF-8 encodes the JSON, AES-encrypts it through Cryptography and Base64-encodes the bytes so
 * they fit in a string; ParseFromEncrypted undoes those steps in reverse order.
 */
using System.Text;
using UnityFramework.Utilites.Json;
using UnityUtilities.Security;
using UnityUtilities.Json;
using System;

namespace UnityFramework.Utilites.Json
{
    public class JsonHelper
    {
        public static string ToEncryptedString(object json)
        {
            return Convert.ToBase64String(Cryptography.AesEncrypt(Encoding.UTF8.GetBytes(ToString(json))));
        }

        public static string ToString(object json)
        {
            return JsonConverter.SerializeObject(json);
        }

        public static T Parse<T>(string json)
        {
            return JsonConverter.DeserializeObject<T>(json);
        }

        public static T ParseFromEncrypted<T>(string encryptedJson)
        {
            var json = Cryptography.AesDecrypt(Convert.FromBase64String(encryptedJson));
            return Parse<T>(Encoding.UTF8.GetString(json, 0, json.Length));
        }
    }
}
