using System;
using System.Text;
using System.Runtime.InteropServices;

namespace LanriLor.Utility
{
    /// <summary>
    /// Thin wrapper over the kernel32 profile API. Every call reads or writes the file directly,
    /// without any caching.
    /// </summary>
    public class IniFile
    {
        string fileName;

        public IniFile(string filename)
        {
            fileName = filename;
        }

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileInt(string lpAppName, string lpKeyName, int nDefault, string lpFileName);


        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

        [DllImport("kernel32")]
        private static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);

        public void DelKey(string section, string key)
        {
            // Passing a null value removes the key from the section.
            WritePrivateProfileString(section, key, null, fileName);
        }

        public void DelSection(string section)
        {
            // Passing a null key removes the whole section.
            WritePrivateProfileString(section, null, null, fileName);
        }

        public DateTime GetDateTime(string section, string key, DateTime def)
        {
            DateTime result = def;

            StringBuilder sb = new StringBuilder(1024);

            // Values are read into a 1024-character buffer, so anything longer comes back cut off.
            GetPrivateProfileString(section, key, def.ToString(), sb, 1024, fileName);

            if (sb.Length > 0)
            {
                try
                {
                    // Parsed with the current culture, like WriteDateTime's ToString(), so a file
                    // written under another culture may not parse. In that case def is returned.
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
            int tmp = GetPrivateProfileInt(section, key, Def, fileName);

            // Only 0 and 1 are accepted. Any other number in the file gives the default.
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
