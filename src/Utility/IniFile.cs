/*
 * Reads and writes typed values in the INI file whose path is given to the constructor. The public
 * Get and Write methods go through private managed versions of the profile calls. These reread the
 * whole file on every call, match section and key names case-insensitively after trimming, and
 * rewrite the whole file on every write. Values are stored as text: bools as 1 or 0 and dates in
 * the current culture's format.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.IO;

namespace LanriLor.Utility
{
    public class IniFile
    {
        /// <summary>
        /// Not checked by the constructor. A missing file makes every read return its default.
        /// </summary>
        string fileName;

        public IniFile(string filename)
        {
            fileName = filename;
        }

        // Managed reading and writing of the INI file, with the signatures and results of the
        // kernel32 profile calls (there is no kernel32 off Windows).
        private static int GetPrivateProfileInt(string lpAppName, string lpKeyName, int nDefault, string lpFileName)
        {
            string value = ReadValue(lpAppName, lpKeyName, lpFileName);
            if (value == null)
                return nDefault;
            int end = 0;
            // Parses only a leading optional minus and the digits after it. "42abc" gives 42.
            // "abc", "-" or overflowing digits give 0, not nDefault, which applies only when the
            // key is missing.
            while (end < value.Length && (char.IsDigit(value[end]) || (end == 0 && value[end] == '-')))
                end++;
            int result;
            return int.TryParse(value.Substring(0, end), out result) ? result : 0;
        }

        private static int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName)
        {
            // A missing key falls back to lpDefault, and then to empty. The text is cut to nSize-1
            // chars, so a 1024 buffer returns at most 1023.
            string value = ReadValue(lpAppName, lpKeyName, lpFileName) ?? lpDefault ?? string.Empty;
            if (value.Length > nSize - 1)
                value = value.Substring(0, nSize - 1);
            lpReturnedString.Length = 0;
            lpReturnedString.Append(value);
            return value.Length;
        }

        private static bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName)
        {
            List<string> lines = File.Exists(lpFileName) ? new List<string>(File.ReadAllLines(lpFileName)) : new List<string>();
            // start is the first header with a matching name, and end is the next header line or
            // the end of the file. Only that first matching section is ever edited.
            int start = -1, end = lines.Count;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (!line.StartsWith("[") || !line.EndsWith("]"))
                    continue;
                if (start >= 0)
                {
                    end = i;
                    break;
                }
                if (string.Equals(line.Substring(1, line.Length - 2).Trim(), lpAppName, StringComparison.OrdinalIgnoreCase))
                    start = i;
            }
            // A null key removes the whole section including its header. The file is rewritten
            // even when nothing was removed.
            if (lpKeyName == null)
            {
                if (start >= 0)
                    lines.RemoveRange(start, end - start);
            }
            else
            {
                // A missing section is appended at the end. Deleting a key from an absent section
                // returns without touching the file.
                if (start < 0)
                {
                    if (lpString == null)
                        return true;
                    lines.Add("[" + lpAppName + "]");
                    start = lines.Count - 1;
                    end = lines.Count;
                }
                int keyLine = FindKey(lines, start, end, lpKeyName);
                if (lpString == null)
                {
                    if (keyLine >= 0)
                        lines.RemoveAt(keyLine);
                }
                else if (keyLine >= 0)
                    lines[keyLine] = lpKeyName + "=" + lpString;
                else
                    lines.Insert(end, lpKeyName + "=" + lpString);
            }
            File.WriteAllLines(lpFileName, lines.ToArray());
            return true;
        }

        /// <summary>
        /// Walks the file, tracking whether the latest header matches. Lines before any header are
        /// never searched. The first matching key in file order wins, even across repeated
        /// sections. The value is everything after the first '=', trimmed, so "k = a=b" gives
        /// "a=b".
        /// </summary>
        private static string ReadValue(string section, string key, string fileName)
        {
            if (!File.Exists(fileName))
                return null;
            List<string> lines = new List<string>(File.ReadAllLines(fileName));
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                else if (inSection && FindKey(lines, i - 1, i + 1, key) == i)
                    return line.Substring(line.IndexOf('=') + 1).Trim();
            }
            return null;
        }

        /// <summary>
        /// Looks at lines after sectionLine and before end. A line needs an '=' after column 0, so
        /// "=x" never matches.
        /// </summary>
        private static int FindKey(List<string> lines, int sectionLine, int end, string key)
        {
            for (int i = sectionLine + 1; i < end; i++)
            {
                int eq = lines[i].IndexOf('=');
                if (eq > 0 && string.Equals(lines[i].Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        public void DelKey(string section, string key)
        {
            WritePrivateProfileString(section, key, null, fileName);
        }

        public void DelSection(string section)
        {
            WritePrivateProfileString(section, null, null, fileName);
        }

        public DateTime GetDateTime(string section, string key, DateTime def)
        {
            DateTime result = def;

            StringBuilder sb = new StringBuilder(1024);

            // When the key is missing, the default arrives as text and is parsed back. An empty
            // stored value or text that cannot be parsed also yields def.
            GetPrivateProfileString(section, key, def.ToString(), sb, 1024, fileName);

            if (sb.Length > 0)
            {
                try
                {
                    result = Convert.ToDateTime(sb.ToString());

                }
                catch
                {
                    result = def;
                }
            }

            return result;
        }

        public int GetInt(string section, string key, int def)
        {
            return GetPrivateProfileInt(section, key, def, fileName);
        }

        public string GetString(string section, string key, string def)
        {

            StringBuilder sb = new StringBuilder(1024);
            GetPrivateProfileString(section, key, def, sb, 1024, fileName);

            return sb.ToString();
        }

        public bool GetBool(string section, string key, bool Default)
        {
            int Def = Default ? 1 : 0;
            // Only 0 and 1 map to bools, and any other number gives Default. Text such as "true"
            // parses as 0 and reads false.
            int tmp = GetPrivateProfileInt(section, key, Def, fileName);

            if (tmp == 0)
                return false;
            else if (tmp == 1)
                return true;
            else
                return Default;
        }

        public void WriteInt(string section, string key, int iVal)
        {
            WritePrivateProfileString(section, key, iVal.ToString(), fileName);
        }

        public void WriteDateTime(string section, string key, DateTime dVal)
        {
            // Written in the current culture's format, which Convert.ToDateTime in GetDateTime
            // reads back under the same culture.
            WritePrivateProfileString(section, key, dVal.ToString(), fileName);
        }

        public void WriteString(string section, string key, string strVal)
        {
            WritePrivateProfileString(section, key, strVal, fileName);
        }

        public void WriteBool(string section, string key, bool Value)
        {
            int iVal = Value ? 1 : 0;
            WritePrivateProfileString(section, key, iVal.ToString(), fileName);
        }


    }
}
