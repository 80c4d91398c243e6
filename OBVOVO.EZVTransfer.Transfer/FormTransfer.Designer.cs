namespace OBVOVO.EZVTransfer.Transfer
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;
    using System;
	using Core;
	using CoreGUI;

    partial class FormTransfer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTransfer));
            this.tscMain = new System.Windows.Forms.ToolStripContainer();
            this.statbar = new System.Windows.Forms.StatusStrip();
            this.statbarTyp = new System.Windows.Forms.ToolStripStatusLabel();
            this.statbarMsg = new System.Windows.Forms.ToolStripStatusLabel();
            this.gbxDateien = new System.Windows.Forms.GroupBox();
            this.btnDateienEntfernen = new System.Windows.Forms.Button();
            this.gbxAddFrom = new System.Windows.Forms.GroupBox();
            this.btnAddFromStd = new System.Windows.Forms.Button();
            this.btnAddFromBackup = new System.Windows.Forms.Button();
            this.btnSend = new System.Windows.Forms.Button();
            this.lbxDateien = new System.Windows.Forms.ListBox();
            this.configControl = new OBVOVO.EZVTransfer.CoreGUI.ConfigControl();
            this.mnuMain = new System.Windows.Forms.MenuStrip();
            this.tsmiFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiConfigShow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiConfigSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiConfigChange = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelpInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiConfigReload = new System.Windows.Forms.ToolStripMenuItem();
            this.tscMain.BottomToolStripPanel.SuspendLayout();
            this.tscMain.ContentPanel.SuspendLayout();
            this.tscMain.TopToolStripPanel.SuspendLayout();
            this.tscMain.SuspendLayout();
            this.statbar.SuspendLayout();
            this.gbxDateien.SuspendLayout();
            this.gbxAddFrom.SuspendLayout();
            this.mnuMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tscMain
            // 
            // 
            // tscMain.BottomToolStripPanel
            // 
            this.tscMain.BottomToolStripPanel.Controls.Add(this.statbar);
            // 
            // tscMain.ContentPanel
            // 
            this.tscMain.ContentPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tscMain.ContentPanel.Controls.Add(this.gbxDateien);
            this.tscMain.ContentPanel.Controls.Add(this.configControl);
            this.tscMain.ContentPanel.Size = new System.Drawing.Size(576, 478);
            this.tscMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tscMain.Location = new System.Drawing.Point(0, 0);
            this.tscMain.Name = "tscMain";
            this.tscMain.Size = new System.Drawing.Size(576, 524);
            this.tscMain.TabIndex = 0;
            this.tscMain.Text = "toolStripContainer1";
            // 
            // tscMain.TopToolStripPanel
            // 
            this.tscMain.TopToolStripPanel.Controls.Add(this.mnuMain);
            // 
            // statbar
            // 
            this.statbar.Dock = System.Windows.Forms.DockStyle.None;
            this.statbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statbarTyp,
            this.statbarMsg});
            this.statbar.Location = new System.Drawing.Point(0, 0);
            this.statbar.Name = "statbar";
            this.statbar.Size = new System.Drawing.Size(576, 22);
            this.statbar.SizingGrip = false;
            this.statbar.TabIndex = 0;
            // 
            // statbarTyp
            // 
            this.statbarTyp.AutoSize = false;
            this.statbarTyp.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top)
                        | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)
                        | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
            this.statbarTyp.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.statbarTyp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statbarTyp.Margin = new System.Windows.Forms.Padding(1, 2, 0, 0);
            this.statbarTyp.Name = "statbarTyp";
            this.statbarTyp.Size = new System.Drawing.Size(150, 20);
            this.statbarTyp.Text = "EZV";
            this.statbarTyp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statbarMsg
            // 
            this.statbarMsg.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top)
                        | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)
                        | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
            this.statbarMsg.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.statbarMsg.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statbarMsg.Margin = new System.Windows.Forms.Padding(1, 2, 0, 0);
            this.statbarMsg.Name = "statbarMsg";
            this.statbarMsg.Size = new System.Drawing.Size(409, 20);
            this.statbarMsg.Spring = true;
            this.statbarMsg.Text = "Bereit";
            this.statbarMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbxDateien
            // 
            this.gbxDateien.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.gbxDateien.Controls.Add(this.btnDateienEntfernen);
            this.gbxDateien.Controls.Add(this.gbxAddFrom);
            this.gbxDateien.Controls.Add(this.btnSend);
            this.gbxDateien.Controls.Add(this.lbxDateien);
            this.gbxDateien.Location = new System.Drawing.Point(3, 286);
            this.gbxDateien.Name = "gbxDateien";
            this.gbxDateien.Size = new System.Drawing.Size(568, 187);
            this.gbxDateien.TabIndex = 1;
            this.gbxDateien.TabStop = false;
            this.gbxDateien.Text = "Dateien übertragen";
            // 
            // btnDateienEntfernen
            // 
            this.btnDateienEntfernen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDateienEntfernen.Location = new System.Drawing.Point(356, 152);
            this.btnDateienEntfernen.Name = "btnDateienEntfernen";
            this.btnDateienEntfernen.Size = new System.Drawing.Size(125, 23);
            this.btnDateienEntfernen.TabIndex = 6;
            this.btnDateienEntfernen.Text = "Auswahl entfernen";
            this.btnDateienEntfernen.UseVisualStyleBackColor = true;
            this.btnDateienEntfernen.Click += new System.EventHandler(this.btnDateienEntfernen_Click);
            // 
            // gbxAddFrom
            // 
            this.gbxAddFrom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.gbxAddFrom.Controls.Add(this.btnAddFromStd);
            this.gbxAddFrom.Controls.Add(this.btnAddFromBackup);
            this.gbxAddFrom.Location = new System.Drawing.Point(6, 133);
            this.gbxAddFrom.Name = "gbxAddFrom";
            this.gbxAddFrom.Size = new System.Drawing.Size(318, 48);
            this.gbxAddFrom.TabIndex = 5;
            this.gbxAddFrom.TabStop = false;
            this.gbxAddFrom.Text = "Dateien hinzufügen aus:";
            // 
            // btnAddFromStd
            // 
            this.btnAddFromStd.Location = new System.Drawing.Point(6, 19);
            this.btnAddFromStd.Name = "btnAddFromStd";
            this.btnAddFromStd.Size = new System.Drawing.Size(150, 23);
            this.btnAddFromStd.TabIndex = 2;
            this.btnAddFromStd.Text = "Standardverzeichnis...";
            this.btnAddFromStd.UseVisualStyleBackColor = true;
            this.btnAddFromStd.Click += new System.EventHandler(this.btnAddFromStd_Click);
            // 
            // btnAddFromBackup
            // 
            this.btnAddFromBackup.Location = new System.Drawing.Point(162, 19);
            this.btnAddFromBackup.Name = "btnAddFromBackup";
            this.btnAddFromBackup.Size = new System.Drawing.Size(150, 23);
            this.btnAddFromBackup.TabIndex = 3;
            this.btnAddFromBackup.Text = "Sicherungsverzeichnis...";
            this.btnAddFromBackup.UseVisualStyleBackColor = true;
            this.btnAddFromBackup.Click += new System.EventHandler(this.btnAddFromBackup_Click);
            // 
            // btnSend
            // 
            this.btnSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSend.Location = new System.Drawing.Point(487, 152);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 23);
            this.btnSend.TabIndex = 4;
            this.btnSend.Text = "&Senden";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // lbxDateien
            // 
            this.lbxDateien.FormattingEnabled = true;
            this.lbxDateien.Location = new System.Drawing.Point(6, 19);
            this.lbxDateien.Name = "lbxDateien";
            this.lbxDateien.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.lbxDateien.Size = new System.Drawing.Size(556, 108);
            this.lbxDateien.TabIndex = 0;
            this.lbxDateien.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lbxDateien_KeyDown);
            // 
            // configControl
            // 
            this.configControl.Location = new System.Drawing.Point(0, 0);
            this.configControl.Name = "configControl";
            this.configControl.Size = new System.Drawing.Size(578, 280);
            this.configControl.TabIndex = 0;
            // 
            // mnuMain
            // 
            this.mnuMain.Dock = System.Windows.Forms.DockStyle.None;
            this.mnuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFile,
            this.tsmiConfig,
            this.tsmiHelp});
            this.mnuMain.Location = new System.Drawing.Point(0, 0);
            this.mnuMain.Name = "mnuMain";
            this.mnuMain.Size = new System.Drawing.Size(576, 24);
            this.mnuMain.TabIndex = 0;
            this.mnuMain.Text = "menuStrip1";
            // 
            // tsmiFile
            // 
            this.tsmiFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFileExit});
            this.tsmiFile.Name = "tsmiFile";
            this.tsmiFile.Size = new System.Drawing.Size(44, 20);
            this.tsmiFile.Text = "&Datei";
            // 
            // tsmiFileExit
            // 
            this.tsmiFileExit.Name = "tsmiFileExit";
            this.tsmiFileExit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Alt)));
            this.tsmiFileExit.Size = new System.Drawing.Size(157, 22);
            this.tsmiFileExit.Text = "&Beenden";
            this.tsmiFileExit.Click += new System.EventHandler(this.tsmiFileExit_Click);
            // 
            // tsmiConfig
            // 
            this.tsmiConfig.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiConfigShow,
            this.tsmiConfigSep1,
            this.tsmiConfigChange,
            this.tsmiConfigReload});
            this.tsmiConfig.Name = "tsmiConfig";
            this.tsmiConfig.Size = new System.Drawing.Size(82, 20);
            this.tsmiConfig.Text = "&Einstellungen";
            // 
            // tsmiConfigShow
            // 
            this.tsmiConfigShow.Name = "tsmiConfigShow";
            this.tsmiConfigShow.Size = new System.Drawing.Size(240, 22);
            this.tsmiConfigShow.Text = "&Allgemeine Einstellungen anzeigen";
            this.tsmiConfigShow.Click += new System.EventHandler(this.tsmiConfigShow_Click);
            // 
            // tsmiConfigSep1
            // 
            this.tsmiConfigSep1.Name = "tsmiConfigSep1";
            this.tsmiConfigSep1.Size = new System.Drawing.Size(237, 6);
            // 
            // tsmiConfigChange
            // 
            this.tsmiConfigChange.Name = "tsmiConfigChange";
            this.tsmiConfigChange.Size = new System.Drawing.Size(240, 22);
            this.tsmiConfigChange.Text = "&Ändern...";
            this.tsmiConfigChange.Click += new System.EventHandler(this.tsmiConfigChange_Click);
            // 
            // tsmiHelp
            // 
            this.tsmiHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiHelpInfo});
            this.tsmiHelp.Name = "tsmiHelp";
            this.tsmiHelp.Size = new System.Drawing.Size(40, 20);
            this.tsmiHelp.Text = "&Hilfe";
            // 
            // tsmiHelpInfo
            // 
            this.tsmiHelpInfo.Name = "tsmiHelpInfo";
            this.tsmiHelpInfo.Size = new System.Drawing.Size(95, 22);
            this.tsmiHelpInfo.Text = "&Info";
            this.tsmiHelpInfo.Click += new System.EventHandler(this.tsmiHelpInfo_Click);
            // 
            // tsmiConfigReload
            // 
            this.tsmiConfigReload.Name = "tsmiConfigReload";
            this.tsmiConfigReload.Size = new System.Drawing.Size(240, 22);
            this.tsmiConfigReload.Text = "&Neu laden";
            this.tsmiConfigReload.Click += new System.EventHandler(this.tsmiConfigReload_Click);
            // 
            // FormTransfer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(576, 524);
            this.Controls.Add(this.tscMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mnuMain;
            this.MaximizeBox = false;
            this.Name = "FormTransfer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "EZVTransfer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormTransfer_FormClosing);
            this.tscMain.BottomToolStripPanel.ResumeLayout(false);
            this.tscMain.BottomToolStripPanel.PerformLayout();
            this.tscMain.ContentPanel.ResumeLayout(false);
            this.tscMain.TopToolStripPanel.ResumeLayout(false);
            this.tscMain.TopToolStripPanel.PerformLayout();
            this.tscMain.ResumeLayout(false);
            this.tscMain.PerformLayout();
            this.statbar.ResumeLayout(false);
            this.statbar.PerformLayout();
            this.gbxDateien.ResumeLayout(false);
            this.gbxAddFrom.ResumeLayout(false);
            this.mnuMain.ResumeLayout(false);
            this.mnuMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ToolStripContainer tscMain;
        private MenuStrip mnuMain;
        private ToolStripMenuItem tsmiFile;
        private ToolStripMenuItem tsmiFileExit;
        private ToolStripMenuItem tsmiConfig;
        private ToolStripMenuItem tsmiConfigChange;
        private ToolStripMenuItem tsmiHelp;
        private ToolStripMenuItem tsmiHelpInfo;
        private ToolStripMenuItem tsmiConfigShow;
        private ToolStripSeparator tsmiConfigSep1;
        private ConfigControl configControl;
        private GroupBox gbxDateien;
        private StatusStrip statbar;
        private ListBox lbxDateien;
        private ToolStripStatusLabel statbarTyp;
        private ToolStripStatusLabel statbarMsg;
        private Button btnAddFromBackup;
        private Button btnAddFromStd;
        private GroupBox gbxAddFrom;
        private Button btnSend;
        private Button btnDateienEntfernen;
		private ToolStripMenuItem tsmiConfigReload;

    }
}
