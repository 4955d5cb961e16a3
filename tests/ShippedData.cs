using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Reads the data files that ship with the parts, from the source tree.
    /// </summary>
    internal static class ShippedData
    {
        public static readonly string Root = FindRoot();

        private static string FindRoot()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(ShippedData).Assembly.CodeBase).LocalPath);
            while (!File.Exists(Path.Combine(dir, "Utility.sln")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            return dir;
        }

        /// <summary>
        /// Parses an INI file written as IniFileUtility writes them (UTF-16 LE with BOM):
        /// section → key → value, names compared without case as Windows does.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> ReadIni(string relativePath)
        {
            byte[] bytes = File.ReadAllBytes(Path.Combine(Root, relativePath));
            Assert.True(bytes.Length > 2 && bytes[0] == 0xFF && bytes[1] == 0xFE, relativePath + " is not UTF-16 LE with BOM");
            var ini = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, string> section = null;
            foreach (string raw in Encoding.Unicode.GetString(bytes, 2, bytes.Length - 2).Split('\n'))
            {
                string line = raw.Trim();
                if (line.StartsWith("["))
                {
                    section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    ini[line.Trim('[', ']')] = section;
                }
                else if (section != null && line.Contains("="))
                {
                    section[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
                }
            }
            return ini;
        }

        /// <summary>The value of a key that must be present (it may be empty).</summary>
        public static string Value(Dictionary<string, Dictionary<string, string>> ini, string section, string key)
        {
            Assert.True(ini.ContainsKey(section), "missing section [" + section + "]");
            Assert.True(ini[section].ContainsKey(key), "missing key [" + section + "] " + key);
            return ini[section][key];
        }

        /// <summary>Every string resource of a Designer class resolves to a non-empty value.</summary>
        public static void AssertEveryKeyResolves(Type resourceClass)
        {
            var properties = resourceClass.GetProperties(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .Where(p => p.PropertyType == typeof(string)).ToList();
            Assert.NotEmpty(properties);
            foreach (PropertyInfo property in properties)
            {
                Assert.False(string.IsNullOrEmpty((string)property.GetValue(null)), resourceClass.Name + "." + property.Name + " is empty");
            }
        }
    }
}
