// Stands in for Net.Common.LogManager of the maker's Net.Common library, which can't be had.
using System;
using System.IO;

namespace Net.Common
{
    /// <summary>Appends time-stamped lines to one file</summary>
    public class LogManager
    {
        private string _path;

        public LogManager(string path)
        {
            _path = path;
        }

        public void WriteLog(string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_path)));
            File.AppendAllText(_path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text + Environment.NewLine);
        }
    }
}
