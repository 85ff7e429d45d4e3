// Stands in for Net.Common.StatusPanel of the maker's Net.Common library, which can't be had:
// a small window with a label and a progress bar.
using System;
using System.Windows.Forms;

namespace Net.Common
{
    public static class StatusPanel
    {
        private static Form _form;
        private static System.Windows.Forms.Label _label;
        private static ProgressBar _bar;

        public static string Label
        {
            set
            {
                Show();
                _label.Text = value;
                Application.DoEvents();
            }
        }

        public static void SetProgress(int total, int done)
        {
            Show();
            _bar.Maximum = Math.Max(total, 1);
            _bar.Value = Math.Min(done, _bar.Maximum);
        }

        public static void Finish()
        {
            if (_form != null)
                _form.Close();
            _form = null;
        }

        private static void Show()
        {
            if (_form != null)
                return;
            _form = new Form { Width = 320, Height = 100, Text = "NLISConnect" };
            _label = new System.Windows.Forms.Label { Dock = DockStyle.Top };
            _bar = new ProgressBar { Dock = DockStyle.Bottom };
            _form.Controls.Add(_label);
            _form.Controls.Add(_bar);
            _form.Show();
        }
    }
}
