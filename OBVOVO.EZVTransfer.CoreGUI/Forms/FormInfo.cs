/*
 * Shows a fixed-size info dialog with the application name and the version of the running program;
 * OK both accepts and cancels the dialog.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using OBVOVO.EZVTransfer.Core;

namespace OBVOVO.EZVTransfer.CoreGUI
{
    /// <summary>
    /// Zeigt Programmname und Version an.
    /// </summary>
    public class FormInfo : FormBase
    {
        public FormInfo()
        {
            InitializeComponent();
            Text = AppConfig.AppName + " - Info";
            lblName.Text = AppConfig.AppName;
            // GetEntryAssembly returns null when the process was not started through a managed
            // entry point; the executing assembly then supplies the version.
            Assembly programm = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            lblVersion.Text = "Version " + programm.GetName().Version;
        }

        #region Vom Designer generiert
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 12F, System.Drawing.FontStyle.Bold);
            this.lblName.Location = new System.Drawing.Point(12, 12);
            this.lblName.Name = "lblName";
            this.lblName.TabIndex = 0;
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(12, 42);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(177, 70);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // FormInfo
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(264, 105);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormInfo";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Controls
        private Label lblName;
        private Label lblVersion;
        private Button btnOk;
        #endregion
    }
}
