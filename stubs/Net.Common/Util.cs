// Stands in for Net.Common.Util of the maker's Net.Common library, which can't be had.
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Net.Common
{
    public static class Util
    {
        private static readonly string[] States = { "VIC", "NSW", "QLD", "SA", "WA", "TAS", "NT" };

        /// <summary>The character that the PICs of a state begin with; empty for any other state</summary>
        public static string StateToCode(string state)
        {
            int index = Array.IndexOf(States, (state ?? "").Trim().ToUpper());
            return index < 0 ? "" : "3NQSWMT"[index].ToString();
        }

        public static string RemoveSeparators(string text)
        {
            return Regex.Replace(text, @"[ \-,\[\]]", "");
        }

        public static DialogResult MessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return System.Windows.Forms.MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
