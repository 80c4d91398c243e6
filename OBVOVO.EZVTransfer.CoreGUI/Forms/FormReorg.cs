/*
 * Lets the user delete the backups of one file configuration that are older than a chosen date,
 * and shows progress and the result. The constructor fills the labels from the configuration and
 * presets the date to ReorgLimit days before today. Each click on Starten builds a new Reorg,
 * subscribes to its progress and completion events and runs it. Errors thrown by Start are logged
 * and shown in a message box.
 */
using System;
using System.Windows.Forms;
using OBVOVO.EZVTransfer.Core;

namespace OBVOVO.EZVTransfer.CoreGUI
{
    /// <summary>
    /// Reorganisiert den Sicherungsordner einer Dateikonfiguration: löscht die Sicherungen vor einem Datum.
    /// </summary>
    public class FormReorg : FormBase
    {
        private DateiConfig _config;

        public FormReorg(DateiConfig config)
        {
            // Null is rejected at once, since the labels and every Reorg built later read this
            // configuration.
            if (config == null)
                throw new ArgumentNullException("config");
            _config = config;

            InitializeComponent();
            Text = AppConfig.AppName + " - Reorganisieren";
            lblSicherungsordner.Text = "Sicherungsordner: " + config.Sicherungsordner;
            lblDateityp.Text = "Dateityp: *." + config.Dateityp;
            // ReorgLimit 30 presets the picker to today minus 30 days.
            dtpDatum.Value = DateTime.Today.AddDays(-config.ReorgLimit);
        }

        #region Event-Handlers

        private void btnStarten_Click(object sender, EventArgs e)
        {
            // Reset before each run, so a second click does not begin at the previous run's 100
            // percent and message.
            pbFortschritt.Value = 0;
            lblErgebnis.Text = "";
            // A fresh Reorg per click keeps event handlers from piling up on one instance.
            Reorg reorg = new Reorg(_config);
            reorg.Fortschritt += reorg_Fortschritt;
            reorg.Fertig += reorg_Fertig;
            try
            {
                reorg.Start(dtpDatum.Value);
            }
            catch (Exception ex)
            {
                Logger.Log(ex, 1, LC.ReorgForm);
                ErrorBox("Fehler beim Reorganisieren:\n\n" + ex.Message);
            }
        }

        private void reorg_Fortschritt(object sender, Reorg.FortschrittEventArgs e)
        {
            // The value is assigned directly, so it must stay within the bar's default range of 0
            // to 100.
            pbFortschritt.Value = e.Prozent;
        }

        private void reorg_Fertig(object sender, Reorg.FertigEventArgs e)
        {
            pbFortschritt.Value = 100;
            lblErgebnis.Text = e.Message;
        }

        private void btnSchliessen_Click(object sender, EventArgs e)
        {
            Close();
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
            this.lblSicherungsordner = new System.Windows.Forms.Label();
            this.lblDateityp = new System.Windows.Forms.Label();
            this.lblDatum = new System.Windows.Forms.Label();
            this.dtpDatum = new System.Windows.Forms.DateTimePicker();
            this.pbFortschritt = new System.Windows.Forms.ProgressBar();
            this.lblErgebnis = new System.Windows.Forms.Label();
            this.btnStarten = new System.Windows.Forms.Button();
            this.btnSchliessen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblSicherungsordner
            // 
            this.lblSicherungsordner.AutoSize = true;
            this.lblSicherungsordner.Location = new System.Drawing.Point(12, 12);
            this.lblSicherungsordner.Name = "lblSicherungsordner";
            this.lblSicherungsordner.Size = new System.Drawing.Size(400, 13);
            this.lblSicherungsordner.TabIndex = 0;
            // 
            // lblDateityp
            // 
            this.lblDateityp.AutoSize = true;
            this.lblDateityp.Location = new System.Drawing.Point(12, 32);
            this.lblDateityp.Name = "lblDateityp";
            this.lblDateityp.Size = new System.Drawing.Size(400, 13);
            this.lblDateityp.TabIndex = 1;
            // 
            // lblDatum
            // 
            this.lblDatum.AutoSize = true;
            this.lblDatum.Location = new System.Drawing.Point(12, 58);
            this.lblDatum.Name = "lblDatum";
            this.lblDatum.Size = new System.Drawing.Size(160, 13);
            this.lblDatum.TabIndex = 2;
            this.lblDatum.Text = "Sicherungen löschen älter als";
            // 
            // dtpDatum
            // 
            this.dtpDatum.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDatum.Location = new System.Drawing.Point(200, 54);
            this.dtpDatum.Name = "dtpDatum";
            this.dtpDatum.Size = new System.Drawing.Size(120, 20);
            this.dtpDatum.TabIndex = 3;
            // 
            // pbFortschritt
            // 
            this.pbFortschritt.Location = new System.Drawing.Point(12, 84);
            this.pbFortschritt.Name = "pbFortschritt";
            this.pbFortschritt.Size = new System.Drawing.Size(400, 20);
            this.pbFortschritt.TabIndex = 4;
            // 
            // lblErgebnis
            // 
            this.lblErgebnis.AutoSize = true;
            this.lblErgebnis.Location = new System.Drawing.Point(12, 112);
            this.lblErgebnis.Name = "lblErgebnis";
            this.lblErgebnis.Size = new System.Drawing.Size(400, 13);
            this.lblErgebnis.TabIndex = 5;
            // 
            // btnStarten
            // 
            this.btnStarten.Location = new System.Drawing.Point(256, 136);
            this.btnStarten.Name = "btnStarten";
            this.btnStarten.Size = new System.Drawing.Size(75, 23);
            this.btnStarten.TabIndex = 6;
            this.btnStarten.Text = "&Starten";
            this.btnStarten.UseVisualStyleBackColor = true;
            this.btnStarten.Click += new System.EventHandler(this.btnStarten_Click);
            // 
            // btnSchliessen
            // 
            this.btnSchliessen.Location = new System.Drawing.Point(337, 136);
            this.btnSchliessen.Name = "btnSchliessen";
            this.btnSchliessen.Size = new System.Drawing.Size(75, 23);
            this.btnSchliessen.TabIndex = 7;
            this.btnSchliessen.Text = "S&chließen";
            this.btnSchliessen.UseVisualStyleBackColor = true;
            this.btnSchliessen.Click += new System.EventHandler(this.btnSchliessen_Click);
            // 
            // FormReorg
            // 
            this.AcceptButton = this.btnStarten;
            this.CancelButton = this.btnSchliessen;
            this.ClientSize = new System.Drawing.Size(424, 171);
            this.Controls.Add(this.lblSicherungsordner);
            this.Controls.Add(this.lblDateityp);
            this.Controls.Add(this.lblDatum);
            this.Controls.Add(this.dtpDatum);
            this.Controls.Add(this.pbFortschritt);
            this.Controls.Add(this.lblErgebnis);
            this.Controls.Add(this.btnStarten);
            this.Controls.Add(this.btnSchliessen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormReorg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Controls
        private Label lblSicherungsordner;
        private Label lblDateityp;
        private Label lblDatum;
        private DateTimePicker dtpDatum;
        private ProgressBar pbFortschritt;
        private Label lblErgebnis;
        private Button btnStarten;
        private Button btnSchliessen;
        #endregion
    }
}
