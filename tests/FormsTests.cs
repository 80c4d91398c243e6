/*
 * Builds the real configuration, transfer and reorganisation windows from settings written to
 * UserConfig.SavePath. The tests drive private fields and methods through Hilfe.Feld and
 * Hilfe.Rufe instead of modal dialogs. They check that each file configuration becomes one tab and
 * that tab edits are written back and saved. They also check that an invalid file type turns its
 * box red, that the transfer window locks its fields and lists each file once, and that FormReorg
 * deletes backups older than its preset date.
 */
using System;
using System.IO;
using System.Windows.Forms;
using OBVOVO.EZVTransfer.Config;
using OBVOVO.EZVTransfer.Core;
using OBVOVO.EZVTransfer.CoreGUI;
using OBVOVO.EZVTransfer.Transfer;
using Xunit;

namespace OBVOVO.EZVTransfer.Tests
{
    /// <summary>Die Fenster, wie die Programme sie bauen (unter Xvfb), ohne modale Dialoge.</summary>
    public class FormsTests
    {
        /// <summary>
        /// Two configurations that differ in folder, name and type: the standard sta one, and a
        /// second one under a 'zwei' subfolder with type mt9.
        /// </summary>
        private static DateiConfig[] zweiKonfigurationen(string basis)
        {
            DateiConfig b = Hilfe.StaConfig(Path.Combine(basis, "zwei"));
            b.OriginalText = "Zweite";
            b.Dateityp = "mt9";
            return new[] { Hilfe.StaConfig(basis), b };
        }

        [Fact]
        public void FormConfig_zeigt_je_Konfiguration_einen_Reiter_und_schreibt_die_Reiter_zurueck()
        {
            string basis = Hilfe.NeuerOrdner();
            Hilfe.Einstellungen(UserConfig.SavePath, zweiKonfigurationen(basis));

            using (FormConfig form = new FormConfig())
            {
                ConfigControl cc = Hilfe.Feld<ConfigControl>(form, "configControl");
                Assert.Equal(2, cc.tabConfig.TabPages.Count);
                // The tab text combines the configuration name with the file type pattern.
                Assert.Equal("Kontoauszüge (*.sta)", cc.tabConfig.TabPages[0].Text);
                Assert.Equal(Hilfe.FtpPwd, cc.txtLoginPwd.Text);
                Assert.True(Hilfe.Feld<ToolStripMenuItem>(form, "tsmiConfigLogMedium").Checked);

                cc.tabConfig.TabPages[1].Controls["txtZielDatei"].Text = "BIB/DATEI";
                // Clicking the log level that is already checked must not clear the
                // unsaved-changes flag set by the edit above.
                Hilfe.Rufe(form, "tsmiConfigLogMedium_Click", null, EventArgs.Empty); // schon gewählt
                Assert.True(Hilfe.Feld<bool>(form, "_changed")); // die Änderung bleibt zu speichern
                // AddTab appends a third tab, which becomes index 2.
                cc.AddTab(new DateiConfig { OriginalText = "Neu" }); // wie "Einstellung hinzufügen"
                TabPage neu = cc.tabConfig.TabPages[2];
                neu.Controls["txtDateityp"].Text = "dat";
                ((NumericUpDown)neu.Controls["nudReorgLimit"]).Value = 40;
                ((CheckBox)neu.Controls["cckUseReorg"]).Checked = true;
                Hilfe.Rufe(form, "setLog", LL.High);
                // formToConfig copies every tab back into the singleton; only after that does Save
                // see the edits.
                Hilfe.Rufe(form, "formToConfig");
                Assert.True(UserConfig.GetInstance().Save(UserConfig.SavePath));
            }

            Assert.True(UserConfig.Reload(UserConfig.SavePath));
            UserConfig conf = UserConfig.GetInstance();
            // After reloading, the list order follows the tabs: the edited second tab is at index
            // 1 and the added one at index 2.
            Assert.Equal(3, conf.DateiConfigs.Count);
            Assert.Equal("BIB/DATEI", conf.DateiConfigs[1].ZielDatei);
            Assert.Equal("Neu", conf.DateiConfigs[2].OriginalText);
            Assert.Equal("dat", conf.DateiConfigs[2].Dateityp);
            Assert.True(conf.DateiConfigs[2].Reorg);
            Assert.Equal(40, conf.DateiConfigs[2].ReorgLimit);
            Assert.Equal(Hilfe.FtpPwd, conf.Pwd);
            Assert.Equal(LL.High, conf.LogLevel);
        }

        [Fact]
        public void FormConfig_ungueltiger_Dateityp_wird_rot()
        {
            string basis = Hilfe.NeuerOrdner();
            Hilfe.Einstellungen(UserConfig.SavePath, zweiKonfigurationen(basis));
            using (FormConfig form = new FormConfig())
            {
                TabPage page = Hilfe.Feld<ConfigControl>(form, "configControl").tabConfig.TabPages[0];
                // '*.sta' is not a valid type, so the box turns red and the tab title shows the
                // fallback '*'.
                page.Controls["txtDateityp"].Text = "*.sta";
                Assert.Equal(System.Drawing.Color.Red, page.Controls["txtDateityp"].BackColor);
                Assert.Equal("Kontoauszüge (*.*)", page.Text);
                page.Controls["txtDateityp"].Text = "sta";
                Assert.Equal(System.Drawing.SystemColors.Window, page.Controls["txtDateityp"].BackColor);
            }
        }

        [Fact]
        public void FormTransfer_zeigt_gesperrte_Reiter_und_nimmt_jede_Datei_einmal()
        {
            string basis = Hilfe.NeuerOrdner();
            Hilfe.Einstellungen(UserConfig.SavePath, zweiKonfigurationen(basis));
            using (FormTransfer form = new FormTransfer())
            {
                ConfigControl cc = Hilfe.Feld<ConfigControl>(form, "configControl");
                Assert.Equal(2, cc.tabConfig.TabPages.Count);
                // The transfer window shows the settings read-only, on the tabs as well as in the
                // shared fields.
                Assert.False(cc.tabConfig.TabPages[0].Controls["txtDateityp"].Enabled);
                Assert.False(cc.txtServer.Enabled);
                Assert.NotNull(cc.tabConfig.TabPages[1].Controls["btnReorg"]);
                form.Show();
                // Focus is placed on a control inside a tab before the reload, so the tabs must
                // come back after it and still be locked.
                cc.ActiveControl = cc.tabConfig.TabPages[0].Controls["btnReorg"]; // Fokus wie nach "Reorganisieren..."
                Hilfe.Rufe(form, "tsmiConfigReload_Click", null, EventArgs.Empty); // "Neu laden"
                Assert.False(cc.tabConfig.TabPages[0].Controls["txtDateityp"].Enabled);

                string a = Path.Combine(basis, "in", "a.sta");
                // The second path differs only by a '.' segment and names the same file, so two
                // entries result: a.sta once and a.sta2.
                Hilfe.Rufe(form, "dateiInUploadListe", (object)new[] { a, Path.Combine(basis, "in", ".", "a.sta"), a + "2" });
                Assert.Equal(2, Hilfe.Feld<ListBox>(form, "lbxDateien").Items.Count);
            }
        }

        [Fact]
        public void FormReorg_loescht_Sicherungen_vor_dem_Datum_und_meldet_die_Anzahl()
        {
            string basis = Hilfe.NeuerOrdner();
            DateiConfig dc = Hilfe.StaConfig(basis);
            dc.ReorgLimit = 30;
            string alt = Hilfe.Datei(dc.Sicherungsordner, DateTime.Today.AddDays(-40).ToString(AppConfig.BackupDateTimeFormat) + "_a.sta", "x");
            string jung = Hilfe.Datei(dc.Sicherungsordner, DateTime.Today.AddDays(-20).ToString(AppConfig.BackupDateTimeFormat) + "_b.sta", "x");

            using (FormReorg form = new FormReorg(dc))
            {
                form.Show();
                // ReorgLimit 30 presets the date to today minus 30 days; the 40-day-old backup
                // lies before it and the 20-day-old one after it.
                Assert.Equal(DateTime.Today.AddDays(-30), Hilfe.Feld<DateTimePicker>(form, "dtpDatum").Value.Date);
                Hilfe.Feld<Button>(form, "btnStarten").PerformClick();
                // Checked right after the click, so Fertig has already set the label and brought
                // the bar to 100 by then.
                Assert.Equal("Es wurden 1 von 1 Dateien gelöscht.", Hilfe.Feld<Label>(form, "lblErgebnis").Text);
                Assert.Equal(100, Hilfe.Feld<ProgressBar>(form, "pbFortschritt").Value);
            }
            Assert.False(File.Exists(alt));
            Assert.True(File.Exists(jung));
        }
    }
}
