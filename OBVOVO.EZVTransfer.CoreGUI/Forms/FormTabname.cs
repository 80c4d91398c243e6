/*
 * Small input dialog that asks for the name of a file configuration. OK and Abbrechen close it
 * with their dialog results, and Eingabe presets or reads the text box.
 */
using System;
using System.Windows.Forms;
using OBVOVO.EZVTransfer.Core;

namespace OBVOVO.EZVTransfer.CoreGUI
{
    /// <summary>
    /// Fragt den Namen einer Dateikonfiguration ab (hinzufügen, umbenennen).
    /// </summary>
    public class FormTabname : FormBase
    {
        public FormTabname()
        {
            InitializeComponent();
            Text = AppConfig.AppName + " - Name der Einstellung";
        }

        #region Annehmlichkeiten

        /// <summary>Der eingegebene Name.</summary>
        public string Eingabe
        {
            // Returned exactly as typed, without trimming or checking.
            get { return txtEingabe.Text; }
            // Null becomes an empty string, so the text box always gets a string and reading back
            // gives "" rather than null.
            set { txtEingabe.Text = value ?? ""; }
        }

        #endregion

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
            this.lblEingabe = new System.Windows.Forms.Label();
            this.txtEingabe = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblEingabe
            // 
            this.lblEingabe.AutoSize = true;
            this.lblEingabe.Location = new System.Drawing.Point(12, 15);
            this.lblEingabe.Name = "lblEingabe";
            this.lblEingabe.Size = new System.Drawing.Size(35, 13);
            this.lblEingabe.TabIndex = 0;
            this.lblEingabe.Text = "Name";
            // 
            // txtEingabe
            // 
            this.txtEingabe.Location = new System.Drawing.Point(60, 12);
            this.txtEingabe.Name = "txtEingabe";
            this.txtEingabe.Size = new System.Drawing.Size(252, 20);
            this.txtEingabe.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(156, 44);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAbbrechen.Location = new System.Drawing.Point(237, 44);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(75, 23);
            this.btnAbbrechen.TabIndex = 3;
            this.btnAbbrechen.Text = "&Abbrechen";
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            // 
            // FormTabname
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnAbbrechen;
            this.ClientSize = new System.Drawing.Size(324, 79);
            this.Controls.Add(this.lblEingabe);
            this.Controls.Add(this.txtEingabe);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnAbbrechen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTabname";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Controls
        private Label lblEingabe;
        private TextBox txtEingabe;
        private Button btnOk;
        private Button btnAbbrechen;
        #endregion
    }
}
