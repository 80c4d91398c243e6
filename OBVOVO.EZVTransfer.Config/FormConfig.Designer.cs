namespace OBVOVO.EZVTransfer.Config {
    partial class FormConfig {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConfig));
            this.tscMain = new System.Windows.Forms.ToolStripContainer();
            this.statbar = new System.Windows.Forms.StatusStrip();
            this.statbarTyp = new System.Windows.Forms.ToolStripStatusLabel();
            this.statbarMsg = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.configControl = new OBVOVO.EZVTransfer.CoreGUI.ConfigControl();
            this.btnSave = new System.Windows.Forms.Button();
            this.mnuMain = new System.Windows.Forms.MenuStrip();
            this.tsmiFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFileReload = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFileSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiConfigLog = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiConfigLogLow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiConfigLogMedium = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiConfigLogHigh = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiConfigSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiConfigAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiConfigRename = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiConfigDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelpInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.tscMain.BottomToolStripPanel.SuspendLayout();
            this.tscMain.ContentPanel.SuspendLayout();
            this.tscMain.TopToolStripPanel.SuspendLayout();
            this.tscMain.SuspendLayout();
            this.statbar.SuspendLayout();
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
            this.tscMain.ContentPanel.Controls.Add(this.btnCancel);
            this.tscMain.ContentPanel.Controls.Add(this.configControl);
            this.tscMain.ContentPanel.Controls.Add(this.btnSave);
            this.tscMain.ContentPanel.Size = new System.Drawing.Size(576, 310);
            this.tscMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tscMain.Location = new System.Drawing.Point(0, 0);
            this.tscMain.Name = "tscMain";
            this.tscMain.Size = new System.Drawing.Size(576, 356);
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
            this.statbar.GripMargin = new System.Windows.Forms.Padding(0);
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
            this.statbarTyp.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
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
            this.statbarMsg.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.statbarMsg.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.statbarMsg.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statbarMsg.Margin = new System.Windows.Forms.Padding(1, 2, 0, 0);
            this.statbarMsg.Name = "statbarMsg";
            this.statbarMsg.Size = new System.Drawing.Size(409, 20);
            this.statbarMsg.Spring = true;
            this.statbarMsg.Text = "Bereit";
            this.statbarMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(463, 282);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "&Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // configControl
            // 
            this.configControl.Location = new System.Drawing.Point(0, 0);
            this.configControl.Name = "configControl";
            this.configControl.Size = new System.Drawing.Size(578, 280);
            this.configControl.TabIndex = 5;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(307, 282);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(150, 23);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "&Speichern && Beenden";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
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
            this.tsmiFileReload,
            this.tsmiFileSep1,
            this.tsmiFileExit});
            this.tsmiFile.Name = "tsmiFile";
            this.tsmiFile.Size = new System.Drawing.Size(44, 20);
            this.tsmiFile.Text = "&Datei";
            // 
            // tsmiFileReload
            // 
            this.tsmiFileReload.Name = "tsmiFileReload";
            this.tsmiFileReload.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F5)));
            this.tsmiFileReload.Size = new System.Drawing.Size(170, 22);
            this.tsmiFileReload.Text = "&Neu laden";
            this.tsmiFileReload.Click += new System.EventHandler(this.tsmiFileReload_Click);
            // 
            // tsmiFileSep1
            // 
            this.tsmiFileSep1.Name = "tsmiFileSep1";
            this.tsmiFileSep1.Size = new System.Drawing.Size(167, 6);
            // 
            // tsmiFileExit
            // 
            this.tsmiFileExit.Name = "tsmiFileExit";
            this.tsmiFileExit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
            this.tsmiFileExit.Size = new System.Drawing.Size(170, 22);
            this.tsmiFileExit.Text = "&Beenden";
            this.tsmiFileExit.Click += new System.EventHandler(this.tsmiFileExit_Click);
            // 
            // tsmiConfig
            // 
            this.tsmiConfig.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiConfigLog,
            this.tsmiConfigSep1,
            this.tsmiConfigAdd,
            this.tsmiConfigRename,
            this.tsmiConfigDelete});
            this.tsmiConfig.Name = "tsmiConfig";
            this.tsmiConfig.Size = new System.Drawing.Size(110, 20);
            this.tsmiConfig.Text = "Datei &Einstellungen";
            // 
            // tsmiConfigLog
            // 
            this.tsmiConfigLog.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiConfigLogLow,
            this.tsmiConfigLogMedium,
            this.tsmiConfigLogHigh});
            this.tsmiConfigLog.Name = "tsmiConfigLog";
            this.tsmiConfigLog.Size = new System.Drawing.Size(202, 22);
            this.tsmiConfigLog.Text = "LogLevel";
            // 
            // tsmiConfigLogLow
            // 
            this.tsmiConfigLogLow.Name = "tsmiConfigLogLow";
            this.tsmiConfigLogLow.Size = new System.Drawing.Size(110, 22);
            this.tsmiConfigLogLow.Text = "&Niedrig";
            this.tsmiConfigLogLow.Click += new System.EventHandler(this.tsmiConfigLogLow_Click);
            // 
            // tsmiConfigLogMedium
            // 
            this.tsmiConfigLogMedium.Name = "tsmiConfigLogMedium";
            this.tsmiConfigLogMedium.Size = new System.Drawing.Size(110, 22);
            this.tsmiConfigLogMedium.Text = "&Mittel";
            this.tsmiConfigLogMedium.Click += new System.EventHandler(this.tsmiConfigLogMedium_Click);
            // 
            // tsmiConfigLogHigh
            // 
            this.tsmiConfigLogHigh.Name = "tsmiConfigLogHigh";
            this.tsmiConfigLogHigh.Size = new System.Drawing.Size(110, 22);
            this.tsmiConfigLogHigh.Text = "&Hoch";
            this.tsmiConfigLogHigh.Click += new System.EventHandler(this.tsmiConfigLogHigh_Click);
            // 
            // tsmiConfigSep1
            // 
            this.tsmiConfigSep1.Name = "tsmiConfigSep1";
            this.tsmiConfigSep1.Size = new System.Drawing.Size(199, 6);
            // 
            // tsmiConfigAdd
            // 
            this.tsmiConfigAdd.Name = "tsmiConfigAdd";
            this.tsmiConfigAdd.Size = new System.Drawing.Size(202, 22);
            this.tsmiConfigAdd.Text = "Einstellung &hinzufügen";
            this.tsmiConfigAdd.Click += new System.EventHandler(this.tsmiConfigAdd_Click);
            // 
            // tsmiConfigRename
            // 
            this.tsmiConfigRename.Name = "tsmiConfigRename";
            this.tsmiConfigRename.Size = new System.Drawing.Size(202, 22);
            this.tsmiConfigRename.Text = "Eisntellung &umbenennen...";
            this.tsmiConfigRename.Click += new System.EventHandler(this.tsmiConfigRename_Click);
            // 
            // tsmiConfigDelete
            // 
            this.tsmiConfigDelete.Name = "tsmiConfigDelete";
            this.tsmiConfigDelete.Size = new System.Drawing.Size(202, 22);
            this.tsmiConfigDelete.Text = "Einstellung &löschen";
            this.tsmiConfigDelete.Click += new System.EventHandler(this.tsmiConfigDelete_Click);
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
            // FormConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(576, 356);
            this.Controls.Add(this.tscMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mnuMain;
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "EZVTransfer - Konfiguration";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.tscMain.BottomToolStripPanel.ResumeLayout(false);
            this.tscMain.BottomToolStripPanel.PerformLayout();
            this.tscMain.ContentPanel.ResumeLayout(false);
            this.tscMain.TopToolStripPanel.ResumeLayout(false);
            this.tscMain.TopToolStripPanel.PerformLayout();
            this.tscMain.ResumeLayout(false);
            this.tscMain.PerformLayout();
            this.statbar.ResumeLayout(false);
            this.statbar.PerformLayout();
            this.mnuMain.ResumeLayout(false);
            this.mnuMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStripContainer tscMain;
        private System.Windows.Forms.MenuStrip mnuMain;
        private System.Windows.Forms.ToolStripMenuItem tsmiFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileExit;
        private System.Windows.Forms.ToolStripMenuItem tsmiConfig;
        private System.Windows.Forms.ToolStripMenuItem tsmiConfigLog;
        private System.Windows.Forms.ToolStripMenuItem tsmiConfigLogLow;
        private System.Windows.Forms.ToolStripMenuItem tsmiConfigLogMedium;
        private System.Windows.Forms.ToolStripMenuItem tsmiConfigLogHigh;
        private System.Windows.Forms.ToolStripSeparator tsmiConfigSep1;
        private System.Windows.Forms.ToolStripMenuItem tsmiConfigAdd;
        private System.Windows.Forms.ToolStripMenuItem tsmiConfigRename;
        private System.Windows.Forms.ToolStripMenuItem tsmiConfigDelete;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelpInfo;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.StatusStrip statbar;
        private System.Windows.Forms.ToolStripStatusLabel statbarTyp;
        private System.Windows.Forms.ToolStripStatusLabel statbarMsg;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileReload;
        private System.Windows.Forms.ToolStripSeparator tsmiFileSep1;
        private OBVOVO.EZVTransfer.CoreGUI.ConfigControl configControl;
        private System.Windows.Forms.Button btnCancel;
    }
}
