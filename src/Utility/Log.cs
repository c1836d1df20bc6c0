/*
 * Appends a timestamped line to a fixed file, one writer at a time by locking the shared path
 * string, and by default also shows the message in a box.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace LanriLor.Utility
{
    public class Log
    {
        static string _path = @"C:\Log.txt";

        public static void Append(string log, bool Show = true)
        {
            lock (_path)
            {
                StreamWriter wr = new StreamWriter(_path, true);
                wr.WriteLine(DateTime.Now.ToString() + ": " + log);
                wr.Close();
            }

            if (Show)
                MessageBox.Show(log);
        }
    }
}
