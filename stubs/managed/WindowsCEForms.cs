// Stand-in for Microsoft.WindowsCE.Forms (the handheld's tray notification), which the desktop lacks.
// While visible it shows the buttons written in its HTML Text (<input type=button name='..' value='..'>)
// in a small window; a click raises ResponseSubmitted with that button's name.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
    public delegate void ResponseSubmittedEventHandler(object sender, ResponseSubmittedEventArgs e);

    public class ResponseSubmittedEventArgs : EventArgs
    {
        public ResponseSubmittedEventArgs(string response) { Response = response; }
        public string Response { get; private set; }
    }

    public class Notification : Component
    {
        private Form window;

        public string Text { get; set; }
        public Icon Icon { get; set; }
        public int InitialDuration { get; set; }
        public event ResponseSubmittedEventHandler ResponseSubmitted;

        public bool Visible
        {
            get { return window != null && window.Visible; }
            set
            {
                if (!value)
                {
                    if (window != null) window.Hide();
                    return;
                }
                if (window == null) window = CreateWindow();
                window.Enabled = true;   // a dialog's ShowDialog disabled it, as it does every open form
                window.Show();
            }
        }

        private Form CreateWindow()
        {
            var form = new Form { Text = "Notification", Icon = Icon, FormBorderStyle = FormBorderStyle.FixedToolWindow, AutoSize = true };
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
            foreach (Match m in Regex.Matches(Text ?? "", "<input type=button name='([^']*)' value='([^']*)'>"))
            {
                string name = m.Groups[1].Value;
                var button = new Button { Name = name, Text = m.Groups[2].Value, AutoSize = true };
                button.Click += delegate { ResponseSubmitted?.Invoke(this, new ResponseSubmittedEventArgs(name)); };
                panel.Controls.Add(button);
            }
            form.Controls.Add(panel);
            return form;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && window != null) window.Dispose();
            window = null;
            base.Dispose(disposing);
        }
    }
}
