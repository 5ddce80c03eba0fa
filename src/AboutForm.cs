using System;
using System.Windows.Forms;

namespace AACclient
{
    public partial class AboutForm : Form
    {
        /// <summary>
        /// Shows the program's title and the version of this build.
        /// </summary>
        public AboutForm()
        {
            InitializeComponent();
            labelVersion.Text = "Version " + GetType().Assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// MainForm keeps one instance and shows it on every click, so closing only hides it.
        /// </summary>
        private void AboutForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Hide();
        }
    }
}
