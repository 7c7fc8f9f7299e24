/*
 * Wraps the app's default shared preferences as a typed key-value store and defines a small
 * two-item holder. Strings, ints and booleans map straight onto the preference API. Byte arrays
 * are stored as Base64 text and dictionaries as one delimited string, so each must be read back
 * with its matching getter, GetBytes or GetPair. Every write opens its own editor and finishes
 * with Apply. A missing key never throws: it reads as the empty string, 0, false, null or an empty
 * dictionary.
 */
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Preferences;
using Android.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Evmetor.Android.Utility
{
    /// <summary>
    /// Holds two values that, unlike System.Tuple, can both be reassigned after construction.
    /// </summary>
    public class CustomTuple<T, T2>
    {
        public CustomTuple(T item, T2 item2)
        {
            Item = item;
            Item2 = item2;
        }

        public T Item { get; set; }

        public T2 Item2 { get; set; }
    }

    public class SharedPreferenceHelper
    {
        /// <summary>
        /// Resolved once in the constructor from the given context; every read and write below goes
        /// through this one instance.
        /// </summary>
        ISharedPreferences sharedPreferences;

        public SharedPreferenceHelper(Context activity)
        {
            sharedPreferences = PreferenceManager.GetDefaultSharedPreferences(activity);
        }

        public void Add(string key, string value)
        {
            var prefEditor = sharedPreferences.Edit();
            prefEditor.PutString(key, value);
            // Apply updates the in-memory preferences at once and writes to disk in the
            // background, so a later Get in the same process already sees the value.
            prefEditor.Apply();
        }

        /// <summary>
        /// Stored as "key:value," per pair, always with a trailing comma; a null value becomes
        /// empty. Keys containing ':' or ',' and values containing ',' do not round-trip.
        /// </summary>
        public void Add(string key, Dictionary<string, string> pairs)
        {
            var values = new StringBuilder();
            foreach (var pair in pairs)
            {
                // For the pairs {a: "1", b: null} this builds "a:1,b:," in the dictionary's
                // enumeration order.
                values.Append(string.Format("{0}:{1},", pair.Key, pair.Value ?? ""));
            }
            var prefEditor = sharedPreferences.Edit();
            prefEditor.PutString(key, values.ToString());
            Log.Debug("TMSLogger", string.Format("putting {0} to shared preference", values.ToString()));
            prefEditor.Apply();
        }

        public void Add(string key, byte[] bytes)
        {
            // The Default flag allows line breaks in long output; GetBytes decodes with the same
            // flag.
            string stringBytes = Base64.EncodeToString(bytes, Base64Flags.Default);
            var prefEditor = sharedPreferences.Edit();
            prefEditor.PutString(key, stringBytes);
            Log.Debug("TMSLogger", string.Format("putting {0} to shared preference", stringBytes));
            prefEditor.Apply();
        }

        public void Add(string key, int value)
        {
            var prefEditor = sharedPreferences.Edit();
            prefEditor.PutInt(key, value);
            prefEditor.Apply();
        }

        public void Add(string key, bool value)
        {
            var prefEditor = sharedPreferences.Edit();
            prefEditor.PutBoolean(key, value);
            prefEditor.Apply();
        }

        public string GetString(string key)
        {
            // A missing key and a stored empty string give the same result.
            return sharedPreferences.GetString(key, "");
        }

        public int GetInt(string key)
        {
            return sharedPreferences.GetInt(key, 0);
        }

        public bool GetBoolean(string key)
        {
            return sharedPreferences.GetBoolean(key, false);
        }

        public byte[] GetBytes(string key)
        {
            var bstr = sharedPreferences.GetString(key, "");
            // A missing key or an empty stored string yields null rather than an array.
            if (bstr != "")
            {
                return Base64.Decode(bstr, Base64Flags.Default);
            }
            return null;
        }


        public Dictionary<string, string> GetPair(string key)
        {
            var value = sharedPreferences.GetString(key, "");
            Dictionary<string, string> pairs = new Dictionary<string, string>();
            if (value != "")
            {
                // The trailing comma's empty last segment is dropped.
                var splittedValue = value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var pair in splittedValue)
                {
                    // The value is everything after the key's ':', spaces and punctuation included.
                    var match = Regex.Match(pair, @"(\w+):(.*)");
                    pairs.Add(match.Groups?[1]?.ToString(), match.Groups?[2]?.ToString());
                }
                Log.Debug("TMSLogger", string.Join(",", pairs.Values));
            }
            return pairs;
        }
    }
}
