/*
 * Appends a timestamped line to Log.txt in the application base directory. When Show is true (the
 * default), it also passes the text to PubUtility.MessageBoxTimeoutA.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using LanriLor.Utility;

namespace LanriLor
{
    class Log
    {
        private static string path = AppDomain.CurrentDomain.BaseDirectory + @"Log.txt";

        public static void Append(string log, bool Show = true)
        {
            StreamWriter sw;
            // All callers lock the same static string, so concurrent appends write whole lines in
            // turn.
            lock (path)
            {
                sw = new StreamWriter(path, true);
                sw.WriteLine(System.DateTime.Now.ToString() + ": " + log);
                sw.Close();
            }
            if (Show)
            {

                PubUtility.MessageBoxTimeoutA((IntPtr)0, log, "提示", 0, 0, 3000);
            }
        }
    }
}
