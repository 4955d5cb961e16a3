/*
 * Rewrites one key of an INI file by loading every line, editing the list in memory and writing it
 * back whole with CRLF line ends. A section matches by name without regard to case, after brackets
 * and spaces are trimmed. Inside that section, the key matches the same way on the text before the
 * first '='.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MiniUsbDownloadManager_Zallanex
{
    /// <summary>
    /// Writes INI keys as WritePrivateProfileString does: the file is created when missing, a
    /// missing section is added, an existing key is replaced and all other lines are kept.
    /// A missing folder throws.
    /// </summary>
    public class IniFile
    {
        private readonly string path;

        public IniFile(string iniPath)
        {
            path = iniPath;
        }

        public void IniWriteValue(string section, string key, string value)
        {
            // Keeps the encoding of an existing UTF-16 file, as Windows does.
            Encoding encoding = Encoding.Default;
            List<string> lines = new List<string>();
            if (File.Exists(path))
            {
                // Only the first two bytes decide: FF FE is the UTF-16 little-endian byte order
                // mark. Any other file is read and rewritten with Encoding.Default.
                byte[] head = File.ReadAllBytes(path);
                if (head.Length >= 2 && head[0] == 0xFF && head[1] == 0xFE)
                {
                    encoding = Encoding.Unicode;
                }
                lines.AddRange(File.ReadAllLines(path, encoding));
            }

            string entry = key + "=" + value;
            int start = lines.FindIndex(line => IsSection(line) && string.Equals(line.Trim().Trim('[', ']').Trim(), section, StringComparison.OrdinalIgnoreCase));
            if (start < 0)
            {
                lines.Add("[" + section + "]");
                lines.Add(entry);
            }
            else
            {
                int last = start;
                int index = start + 1;
                // Scans up to the next section header. last tracks the final non-blank line, so a
                // new key goes after the section's content rather than after trailing blank lines.
                for (; index < lines.Count && !IsSection(lines[index]); index++)
                {
                    int equal = lines[index].IndexOf('=');
                    if (equal >= 0 && string.Equals(lines[index].Substring(0, equal).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        break;
                    }
                    if (lines[index].Trim().Length > 0)
                    {
                        last = index;
                    }
                }
                // index is short of the end and not on a header only when the loop broke on a
                // matching key.
                if (index < lines.Count && !IsSection(lines[index]))
                {
                    lines[index] = entry;
                }
                else
                {
                    lines.Insert(last + 1, entry);
                }
            }
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n", encoding);
        }

        private static bool IsSection(string line)
        {
            return line.TrimStart().StartsWith("[");
        }
    }
}
