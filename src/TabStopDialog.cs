using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AACclient
{
    public partial class TabStopDialog : Form
    {
        public TabStopDialog()
        {
            InitializeComponent();
        }

        public void SetSettingsString(string settingsString)
        {
            tabStopTextBox.Text = settingsString;
        }

        public string GetSettingsString()
        {
            return tabStopTextBox.Text;
        }

        /// <summary>
        /// The dialog closes with OK only when MainForm.SetTabStopsFromString accepts the list. A
        /// bad list stays open for correction; SetTabStopsFromString has already shown why.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (MainForm.SetTabStopsFromString(tabStopTextBox.Text, new List<int>()))
                DialogResult = DialogResult.OK;
        }
    }
}
