/*
 * Loads the user settings, builds one read-only configuration tab per file type, and lets the user
 * collect files into a list and send them through an FTP client. The configuration held in _conf
 * and the file list together form the form's state. While the list has entries, switching tabs and
 * changing settings are refused, so a send always uses the tab the files were picked for.
 * Reloading the settings clears the list and rebuilds the tabs through configToForm. Closing the
 * form stores the selected tab and saves the settings.
 */
namespace OBVOVO.EZVTransfer.Transfer
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
	using Core;
	using CoreGUI;
	using Config;
	using System.Threading;
	using System.Globalization;

    public partial class FormTransfer : FormBase
    {
        private UserConfig _conf;
		private FtpClientEx _ftp;
    

        public FormTransfer()
        {
			// The non-short-circuit & always runs Load, but a failure is reported only when the
			// settings file existed, so a missing file stays silent.
			bool dateiVorhanden = File.Exists(UserConfig.SavePath);
			if (!UserConfig.Load(UserConfig.SavePath) & dateiVorhanden)
				MessageBox.Show("Einstellungen konnten nicht geladen werden.", AppConfig.AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

			_conf = UserConfig.GetInstance();

			// The culture is set before InitializeComponent, so the designer's resource lookup
			// already uses the configured language.
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(_conf.Sprache);

			InitializeComponent();

			configControl.tabConfig.Selecting += new TabControlCancelEventHandler(tabConfig_Selecting);
			configControl.CreateTab += new ConfigControl.CreateTabHandler(configControl_CreateTab);
			Text = AppConfig.AppName + " - Übertragen";

            configToForm(); 

 			_ftp = new FtpClientEx();
			_ftp.Notify += new FtpClientEx.NotifyHandler(_ftp_Notify);
		}

		/// <summary>
		/// Adds each path unless an entry equivalent under PathHelper is already listed. Paths
		/// added earlier in the same call also count, so a list holding A, given [A, B, B], gains B
		/// once.
		/// </summary>
		private void dateiInUploadListe(string[] files)
		{
			bool istVorhanden;
			foreach (string zuSendeDatei in files)
			{
				istVorhanden = false;
				foreach (string uploadDatei in lbxDateien.Items)
				{
					if (PathHelper.PathsAreEquivalent(zuSendeDatei, uploadDatei))
					{
						istVorhanden = true;
						break;
					}
				}

				if (!istVorhanden)
				{
					lbxDateien.Items.Add(zuSendeDatei);
				}
			}
		}

		/// <summary>
		/// Liest die Einstellungen in die entsprechenden Steuerelemente ein
		/// und lädt Die Konfigurationsseiten für die Dateitypen
		/// </summary>
		private void configToForm()
		{
			tsmiConfigShow.Checked = _conf.ConfigAnzeigen;
			allgemeineConfigAnzeigen(_conf.ConfigAnzeigen);

			configControl.txtServer.Text = _conf.Server;
			configControl.txtLoginName.Text = _conf.User;
			configControl.txtLoginPwd.Text = _conf.Pwd;
			configControl.cckDateienLoeschen.Checked = _conf.AlteDateienLoeschen;

			// Mono: ohne Auswahl verweist der Fokus beim Entfernen nicht auf eine entfernte Karte
			configControl.tabConfig.SelectedIndex = -1;
			Control[] alteKarten = new Control[configControl.tabConfig.Controls.Count]; // entfernte Karten auch freigeben
			configControl.tabConfig.Controls.CopyTo(alteKarten, 0);
			configControl.tabConfig.Controls.Clear();
			foreach (Control karte in alteKarten)
				karte.Dispose();
			// Tabs are created in the order of DateiConfigs, so a tab index matches the position
			// of its configuration.
			for (int i = 0, c = _conf.DateiConfigs.Count; i < c; i++)
			{
				configControl.AddTab(_conf.DateiConfigs[i]);
			}

			// The saved tab is restored only if it is between 0 and TabCount-1. For example, a
			// saved 5 with three tabs falls back to 0.
			configControl.tabConfig.SelectedIndex = (configControl.tabConfig.TabCount > _conf.LetzterConfigTab) && (_conf.LetzterConfigTab > -1) ? _conf.LetzterConfigTab : 0;

			// The whole control is disabled, so its fields cannot be edited in this form.
			configControl.Enabled = false;
		}

		/// <summary>
		/// Zeigt die Allgemeinen Einstellungen an oder versteckt sie und passt die Formulargrösse an
		/// </summary>
		private void allgemeineConfigAnzeigen(bool show)
		{
			// While the form is visible, it acts only when the requested state differs from the
			// group's current visibility. Before the form is shown, it acts only on a request to
			// hide. Hiding shrinks both the control and the form by the group's height plus 3
			// pixels, and showing grows them by the same amount.
			if ((Visible && show ^ configControl.gbxAllgemeineEinstellungen.Visible) || (!Visible && !show))
			{
				int differenz = configControl.gbxAllgemeineEinstellungen.Height + 3;
				if (!show)
					differenz = -differenz;

				configControl.gbxAllgemeineEinstellungen.Visible = show;
				configControl.Height += differenz;
				Size = new Size(Width, Height + differenz);
			}
		}

		/// <summary>
		/// Gibt die aktuell angezeigte Konfigurationsseite zurück
		/// </summary>
		private DateiConfig aktuelleConfig
		{
			get
			{
				// The configuration belonging to a tab travels in the tab's Tag. The result is
				// null when no tab is selected.
				TabPage page = configControl.tabConfig.SelectedTab;
				if (page == null)
					return null;
				else
					return (DateiConfig)page.Tag;
			}
		}

		/// <summary>
		/// Zeigt einen Dialog, in dem der Anwender mehrere Dateien zum Übertragen
		/// auswählen kann und nimmt diese in die Sendeliste auf.
		/// </summary>
		/// <param name="quelle">Das Verzeichnis, das beim Öffnen des Dialogs angezeigt werden soll</param>
		/// <param name="text">Der beschreibende Text der erlaubten Dateien</param>
		/// <param name="dateityp">Der Dateityp der erlaubten Dateien</param>
		private void dateienHinzufuegen(string quelle, string text, string dateityp)
		{
			statbarMsg.Text = "Dateien auswählen";
			// DoEvents lets the status label repaint before the modal dialog blocks.
			Application.DoEvents();

			OpenFileDialog fld = new OpenFileDialog();

			// Falls back to the last browsed directory when the source is null or does not exist.
			fld.InitialDirectory = (quelle != null) && Directory.Exists(quelle) ? quelle : _conf.Durchsuchen;
			// The pipe separates the description from the pattern in a filter, so it is replaced
			// in the text. For example, text "A|B" with type "xml" gives "A-B|*.xml".
			fld.Filter = text.Replace('|', '-') + "|*." + dateityp;
			fld.FilterIndex = 1;
			fld.Multiselect = true;

			if (fld.ShowDialog() == DialogResult.OK)
			{
				if (fld.FileNames.Length > 0)
				{
					dateiInUploadListe(fld.FileNames);
					// FileName is the first selected file, and its folder becomes the next
					// fallback directory.
					_conf.Durchsuchen = Path.GetDirectoryName(fld.FileName);
				}
			}

			fld.Dispose();
			statbarMsg.Text = "Bereit";
		}

        private void tsmiFileExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void tsmiConfigChange_Click(object sender, EventArgs e)
        {
			// The reload after the dialog clears the list, so already chosen files would be lost.
			if (lbxDateien.Items.Count > 0)
			{
				WarningBox("Sie haben bereits Dateien zum Übertragen ausgewählt.\n\nBitte übertragen oder entfernen Sie diese Dateien aus der Liste und versuchen Sie es erneut.");
				return;
			}

			Form frm = new FormConfig();
			frm.ShowDialog();
			frm.Dispose();

			// Reloading picks up whatever FormConfig saved.
			tsmiConfigReload_Click(null, EventArgs.Empty);
        }

        private void tsmiHelpInfo_Click(object sender, EventArgs e)
        {
            Form frm = new FormInfo();
            frm.ShowDialog();
            frm.Dispose();
        }

		private void tsmiConfigShow_Click(object sender, EventArgs e)
		{
			// Flips the menu check and passes the new state on in the same step.
			allgemeineConfigAnzeigen(tsmiConfigShow.Checked = !tsmiConfigShow.Checked);
			_conf.ConfigAnzeigen = tsmiConfigShow.Checked;
		}

		private void tsmiConfigReload_Click(object sender, EventArgs e)
		{
			bool dateiVorhanden = File.Exists(UserConfig.SavePath);
			if (!UserConfig.Reload(UserConfig.SavePath) & dateiVorhanden)
				MessageBox.Show("Einstellungen konnten nicht geladen werden.", AppConfig.AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			_conf = UserConfig.GetInstance();
			lbxDateien.Items.Clear();
			configToForm();
		}

		private void btnAddFromStd_Click(object sender, EventArgs e)
		{
			DateiConfig conf = aktuelleConfig;
			if (conf == null)
			{
				WarningBox("Bitte wählen Sie erst eine Konfiguration aus.\n(Dazu einfach die entsprechende Reigsterkarte anklicken.)");
				return;
			}
			dateienHinzufuegen(conf.UeberwachterOrdner, conf.Text, conf.Dateityp);
		}

		private void btnAddFromBackup_Click(object sender, EventArgs e)
		{
			DateiConfig conf = aktuelleConfig;
			if (conf == null)
			{
				WarningBox("Bitte wählen Sie erst eine Konfiguration aus.\n(Dazu einfach die entsprechende Reigsterkarte anklicken.)");
				return;
			}

			dateienHinzufuegen(conf.Sicherungsordner, conf.Text, conf.Dateityp);
		}

		private void btnSend_Click(object sender, EventArgs e)
		{
			if (lbxDateien.Items.Count < 1)
			{
				WarningBox("Bitte wählen Sie mindestens eine Datei zum Senden aus.");
				return;
			}
			if (_conf.Server.Length < 1)
			{
				WarningBox("Ungültige Einstellungen: Zielsystem fehlt.");
				return;
			}
			DateiConfig conf = aktuelleConfig;
			if (conf == null)
			{
				WarningBox("Bitte wählen Sie eine Datei-Konfiguration aus.");
				return;
			}

			// Alle Dateien in eine Liste schreiben
			List<string> dateien = new List<string>(lbxDateien.Items.Count);
			foreach (string file in lbxDateien.Items)
			{
				dateien.Add(file);
			}

			try
			{
				_ftp.Username = _conf.User;
				_ftp.Password = _conf.Pwd;
				_ftp.Server = _conf.Server;

				// The list is cleared only if the send returns without throwing, so after an error
				// the files stay listed for another attempt.
				_ftp.DateienSenden(conf, dateien.ToArray());
				lbxDateien.Items.Clear();
			}
			catch (global::Core.TargetFileNotEmptyEx ex)
			{
				ErrorBox("Fehler beim Übertragen der Dateien:\n\nDie Zieldatei ist nicht leer: " + ex.TargetFile);
			}
			catch (Exception ex)
			{
				Logger.Log(ex, 3, LC.TransferForm);
				ErrorBox("Fehler beim Übertragen der Dateien:\n\n" + ex.Message);
			}
		}

		private void btnDateienEntfernen_Click(object sender, EventArgs e)
		{
			// Walks backwards so a removal cannot shift the indices still to be visited. For
			// example, with items 1 and 3 of four selected, item 3 goes first and then item 1.
			for (int i = lbxDateien.Items.Count - 1; i > -1; i--)
			{
				if (lbxDateien.SelectedIndices.Contains(i))
					lbxDateien.Items.RemoveAt(i);
			}

			Application.DoEvents();
		}

		private void lbxDateien_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				btnDateienEntfernen_Click(sender, EventArgs.Empty);
			}
		}

		private void tabConfig_Selecting(object sender, TabControlCancelEventArgs e)
		{
			// Keeps the selected configuration fixed while files are listed, because the send uses
			// the selected tab.
			if (lbxDateien.Items.Count > 0)
			{
				e.Cancel = true;
				WarningBox("Sie können die Konfiguration nicht ändern,\n da Sie bereits eine Datei zum Senden ausgewählt haben.\n\nEntfernen Sie diese Dateien wieder, um die Konfiguration zu wechseln.");
			}
		}

		/// <summary>
		/// Each new tab gets a reorganize button that carries its DateiConfig in Tag, and
		/// btnReorg_Click reads it back from there.
		/// </summary>
		void configControl_CreateTab(object sender, CreateTabEventArgs e)
		{
			Button btn = new Button();
			btn.Location = new System.Drawing.Point(392, 118);
			btn.Name = "btnReorg";
			btn.Size = new System.Drawing.Size(150, 23);
			btn.TabIndex = 70;
			btn.Text = "Reorganisieren...";
			btn.UseVisualStyleBackColor = true;
			btn.Tag = e.DateiConfig;
			btn.Click += new System.EventHandler(this.btnReorg_Click);

			e.Tab.Controls.Add(btn);
		}

		private void btnReorg_Click(object sender, EventArgs e)
		{
			DateiConfig conf = (DateiConfig)((Button)sender).Tag;
			Form frm = new FormReorg(conf);
			frm.ShowDialog();
			frm.Dispose();
		}

		void _ftp_Notify(object sender, FtpClientEx.NotifyEventArgs e)
		{
			statbarTyp.Text = e.Typ;
			statbarMsg.Text = e.Message;
			// DoEvents lets the status texts repaint while the send, called on this thread, is
			// still running.
			Application.DoEvents();
		}

		private void FormTransfer_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Stores -1 when no tab is selected, and configToForm then falls back to tab 0.
			_conf.LetzterConfigTab = configControl.tabConfig.SelectedIndex;
			_conf.Save(UserConfig.SavePath);
		}
    }
}
