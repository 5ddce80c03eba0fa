using System;
using System.Windows.Forms;

namespace AACclient
{
    public partial class ShortcutForm : Form
    {
        /// <summary>
        /// Lists the keys that MainForm's source box handles itself.
        /// </summary>
        public ShortcutForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// MainForm keeps one instance and shows it on every click, so closing only hides it.
        /// </summary>
        private void ShortcutForm_FormClosing(object sender, FormClosingEventArgs e)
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
