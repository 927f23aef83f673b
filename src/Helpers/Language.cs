/*
 * Reads text by key from the shared dictionary, which must be set first; a missing key throws.
 */
using System;
using System.Windows;

namespace Fuddy.Helpers
{
    static class Language
    {
        public static string LanguageName = "EN";
        public static ResourceDictionary dict;
        
        public static String GetLangValue(string key)
        {
            object value = dict[key];
            return value.ToString();
        }
    }
}
