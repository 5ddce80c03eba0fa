using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

namespace AACclient
{
    partial class MainForm
    {
        private IContainer components = null;




        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.rtxSource = new System.Windows.Forms.RichTextBox();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.rtxOutput = new System.Windows.Forms.RichTextBox();
            this.contextMenuForSourceTab = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.clearScreenToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.writeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.copyAsCommentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuForOutputTab = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.writeOutputFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.writeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setTabsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.shortcutKeysToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableEditingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.manualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.contextMenuForSourceTab.SuspendLayout();
            this.contextMenuForOutputTab.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            this.statusStrip.Location = new System.Drawing.Point(0, 521);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(709, 22);
            this.statusStrip.TabIndex = 4;
            this.statusStrip.Text = "statusStrip1";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl1.Location = new System.Drawing.Point(0, 27);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(709, 493);
            this.tabControl1.TabIndex = 6;
            this.tabControl1.Click += new System.EventHandler(this.tabControl1_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.rtxSource);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(701, 467);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "         Source         ";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // rtxSource
            // 
            this.rtxSource.AcceptsTab = true;
            this.rtxSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtxSource.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rtxSource.EnableAutoDragDrop = true;
            this.rtxSource.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtxSource.Location = new System.Drawing.Point(0, 2);
            this.rtxSource.Name = "rtxSource";
            this.rtxSource.ReadOnly = true;
            this.rtxSource.Size = new System.Drawing.Size(704, 465);
            this.rtxSource.TabIndex = 0;
            this.rtxSource.Text = "";
            this.rtxSource.WordWrap = false;
            this.rtxSource.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rtxSource_KeyDown);
            this.rtxSource.MouseUp += new System.Windows.Forms.MouseEventHandler(this.rtxSource_MouseUp);
            this.rtxSource.SelectionChanged += new System.EventHandler(this.rtxSource_SelectionChanged);
            this.rtxSource.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rtxSource_MouseUp);
            this.rtxSource.Enter += new System.EventHandler(this.rtxSource_Enter);
            this.rtxSource.KeyUp += new System.Windows.Forms.KeyEventHandler(this.rtxSource_KeyUp);
            this.rtxSource.TextChanged += new System.EventHandler(this.rtxSource_TextChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.rtxOutput);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(701, 467);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "         Output         ";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // rtxOutput
            // 
            this.rtxOutput.AcceptsTab = true;
            this.rtxOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtxOutput.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.rtxOutput.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtxOutput.Location = new System.Drawing.Point(0, 1);
            this.rtxOutput.Name = "rtxOutput";
            this.rtxOutput.ReadOnly = true;
            this.rtxOutput.Size = new System.Drawing.Size(702, 467);
            this.rtxOutput.TabIndex = 0;
            this.rtxOutput.Text = "";
            this.rtxOutput.WordWrap = false;
            this.rtxOutput.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rtxSource_KeyDown);
            this.rtxOutput.MouseUp += new System.Windows.Forms.MouseEventHandler(this.rtxOutput_MouseUp);
            this.rtxOutput.VisibleChanged += new System.EventHandler(this.rtxOutput_VisibleChanged);
            this.rtxOutput.KeyUp += new System.Windows.Forms.KeyEventHandler(this.rtxSource_KeyUp);
            // 
            // contextMenuForSourceTab
            // 
            this.contextMenuForSourceTab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.contextMenuForSourceTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearScreenToolStripMenuItem2,
            this.refreshToolStripMenuItem1,
            this.writeToolStripMenuItem1,
            this.copyAsCommentToolStripMenuItem});
            this.contextMenuForSourceTab.Name = "contextMenuForSourceTab";
            this.contextMenuForSourceTab.Size = new System.Drawing.Size(150, 92);
            // 
            // clearScreenToolStripMenuItem2
            // 
            this.clearScreenToolStripMenuItem2.Name = "clearScreenToolStripMenuItem2";
            this.clearScreenToolStripMenuItem2.Size = new System.Drawing.Size(149, 22);
            this.clearScreenToolStripMenuItem2.Text = "Clear screen";
            this.clearScreenToolStripMenuItem2.Click += new System.EventHandler(this.clearScreenToolStripMenuItem2_Click);
            // 
            // refreshToolStripMenuItem1
            // 
            this.refreshToolStripMenuItem1.Name = "refreshToolStripMenuItem1";
            this.refreshToolStripMenuItem1.Size = new System.Drawing.Size(149, 22);
            this.refreshToolStripMenuItem1.Text = "Refresh";
            this.refreshToolStripMenuItem1.Click += new System.EventHandler(this.refreshToolStripMenuItem1_Click);
            // 
            // writeToolStripMenuItem1
            // 
            this.writeToolStripMenuItem1.Name = "writeToolStripMenuItem1";
            this.writeToolStripMenuItem1.Size = new System.Drawing.Size(149, 22);
            this.writeToolStripMenuItem1.Text = "Write";
            this.writeToolStripMenuItem1.Click += new System.EventHandler(this.writeToolStripMenuItem1_Click);
            // 
            // copyAsCommentToolStripMenuItem
            // 
            this.copyAsCommentToolStripMenuItem.Name = "copyAsCommentToolStripMenuItem";
            this.copyAsCommentToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.copyAsCommentToolStripMenuItem.Text = "Copy as comment";
            this.copyAsCommentToolStripMenuItem.Click += new System.EventHandler(this.copyAsCommentToolStripMenuItem_Click);
            // 
            // contextMenuForOutputTab
            // 
            this.contextMenuForOutputTab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.contextMenuForOutputTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.writeOutputFileToolStripMenuItem});
            this.contextMenuForOutputTab.Name = "contextMenuForOutputTab";
            this.contextMenuForOutputTab.Size = new System.Drawing.Size(170, 26);
            // 
            // writeOutputFileToolStripMenuItem
            // 
            this.writeOutputFileToolStripMenuItem.Name = "writeOutputFileToolStripMenuItem";
            this.writeOutputFileToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.writeOutputFileToolStripMenuItem.Text = "Write output file";
            this.writeOutputFileToolStripMenuItem.Click += new System.EventHandler(this.writeOutputFileToolStripMenuItem_Click);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "spin";
            this.saveFileDialog.Filter = "Spin files|*.spin|All files|*.*";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.helpToolStripMenuItem1});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(709, 24);
            this.menuStrip1.TabIndex = 7;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.writeToolStripMenuItem,
            this.refreshToolStripMenuItem});
            this.fileToolStripMenuItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // writeToolStripMenuItem
            // 
            this.writeToolStripMenuItem.Name = "writeToolStripMenuItem";
            this.writeToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.writeToolStripMenuItem.Text = "Write";
            this.writeToolStripMenuItem.Click += new System.EventHandler(this.writeToolStripMenuItem_Click);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setTabsToolStripMenuItem,
            this.shortcutKeysToolStripMenuItem,
            this.enableEditingToolStripMenuItem});
            this.editToolStripMenuItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // setTabsToolStripMenuItem
            // 
            this.setTabsToolStripMenuItem.Name = "setTabsToolStripMenuItem";
            this.setTabsToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.setTabsToolStripMenuItem.Text = "Set Tabs";
            this.setTabsToolStripMenuItem.Click += new System.EventHandler(this.setTabsToolStripMenuItem_Click);
            // 
            // shortcutKeysToolStripMenuItem
            // 
            this.shortcutKeysToolStripMenuItem.Name = "shortcutKeysToolStripMenuItem";
            this.shortcutKeysToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.shortcutKeysToolStripMenuItem.Text = "Shortcut keys";
            this.shortcutKeysToolStripMenuItem.Click += new System.EventHandler(this.shortcutKeysToolStripMenuItem_Click);
            // 
            // enableEditingToolStripMenuItem
            // 
            this.enableEditingToolStripMenuItem.CheckOnClick = true;
            this.enableEditingToolStripMenuItem.Name = "enableEditingToolStripMenuItem";
            this.enableEditingToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.enableEditingToolStripMenuItem.Text = "Enable editing";
            this.enableEditingToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.enableEditingToolStripMenuItem_CheckStateChanged);
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.manualToolStripMenuItem,
            this.toolStripSeparator1,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            this.helpToolStripMenuItem1.Size = new System.Drawing.Size(45, 20);
            this.helpToolStripMenuItem1.Text = "Help";
            // 
            // manualToolStripMenuItem
            // 
            this.manualToolStripMenuItem.Name = "manualToolStripMenuItem";
            this.manualToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.manualToolStripMenuItem.Text = "AAC manual ...";
            this.manualToolStripMenuItem.Click += new System.EventHandler(this.manualToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(159, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(709, 543);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip1);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::AACclient.Properties.Settings.Default, "MainFormLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Location = global::AACclient.Properties.Settings.Default.mainFormLocation;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Text = "Augmented Assembly Code (AAC) processor";
            this.Activated += new System.EventHandler(this.MainForm_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.tabControl1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.contextMenuForSourceTab.ResumeLayout(false);
            this.contextMenuForOutputTab.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        

        private OpenFileDialog openFileDialog;
        private StatusStrip statusStrip;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private RichTextBox rtxOutput;
        private TabPage tabPage2;
        private RichTextBox rtxSource;
        private ContextMenuStrip contextMenuForSourceTab;
        private ContextMenuStrip contextMenuForOutputTab;
        private ToolStripMenuItem writeOutputFileToolStripMenuItem;
        private SaveFileDialog saveFileDialog;
        private HelpProvider helpProvider1;
        private ToolStripMenuItem clearScreenToolStripMenuItem2;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripMenuItem writeToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem setTabsToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem1;
        private ToolStripMenuItem manualToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem shortcutKeysToolStripMenuItem;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripMenuItem enableEditingToolStripMenuItem;
        private ToolStripMenuItem refreshToolStripMenuItem1;
        private ToolStripMenuItem writeToolStripMenuItem1;
        private ToolStripMenuItem copyAsCommentToolStripMenuItem;

       
    }
}
