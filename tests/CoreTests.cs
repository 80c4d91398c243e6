/*
 * Checks the core library without a user interface. Settings must round-trip through an XML file
 * without the plain password appearing in it, and missing or broken settings files must give false
 * with defaults. Reorg must delete only dated backups of the configured type before a cutoff, and
 * the file type, path and watch rules must behave as asserted. Folders and files come from the
 * Hilfe helpers.
 */
using System;
using System.IO;
using OBVOVO.EZVTransfer.Core;
using Xunit;

namespace OBVOVO.EZVTransfer.Tests
{
    public class CoreTests
    {
        [Fact]
        public void Einstellungen_werden_gespeichert_und_gelesen_Passwort_verschluesselt()
        {
            string basis = Hilfe.NeuerOrdner(), pfad = Path.Combine(basis, "config.xml");
            DateiConfig dc = Hilfe.StaConfig(basis);
            dc.OrdnerUeberwachen = true;
            dc.Reorg = true;
            dc.ReorgLimit = 30;
            // Reloading from a path that does not exist resets the singleton to defaults before
            // the test fills it, so earlier tests leave nothing behind.
            UserConfig.Reload(pfad + ".fehlt");
            UserConfig conf = UserConfig.GetInstance();
            conf.Server = "as400";
            conf.Pwd = "Geheim!1";
            conf.LogLevel = LL.High;
            conf.DateiConfigs.Add(dc);
            Assert.True(conf.Save(pfad));

            string xml = File.ReadAllText(pfad);
            // The plain password must not appear anywhere in the saved XML, yet Reload below must
            // restore it.
            Assert.DoesNotContain("Geheim!1", xml);
            Assert.Contains("<log_level>high</log_level>", xml);

            Assert.True(UserConfig.Reload(pfad));
            UserConfig neu = UserConfig.GetInstance();
            // Reload replaces the singleton instance instead of updating the old one.
            Assert.NotSame(conf, neu);
            Assert.Equal("Geheim!1", neu.Pwd);
            Assert.Equal("as400", neu.Server);
            Assert.Equal(LL.High, neu.LogLevel);
            DateiConfig gelesen = Assert.Single(neu.DateiConfigs);
            Assert.Equal("sta", gelesen.Dateityp);
            Assert.Equal(Hilfe.Ziel, gelesen.ZielDatei);
            Assert.Equal(dc.Sicherungsordner, gelesen.Sicherungsordner);
            Assert.Equal(dc.UeberwachterOrdner, gelesen.UeberwachterOrdner);
            Assert.True(gelesen.OrdnerUeberwachen && gelesen.Reorg);
            Assert.Equal(30, gelesen.ReorgLimit);
        }

        [Fact]
        public void Einstellungen_fehlend_oder_kaputt_liefern_false_und_Standardwerte()
        {
            string basis = Hilfe.NeuerOrdner();
            Assert.False(UserConfig.Reload(Path.Combine(basis, "fehlt.xml")));
            Assert.Equal("", UserConfig.GetInstance().Server);
            // A truncated XML document also gives false and an empty list of file configurations.
            Assert.False(UserConfig.Reload(Hilfe.Datei(basis, "kaputt.xml", "<ezv><server>")));
            Assert.Empty(UserConfig.GetInstance().DateiConfigs);
        }

        [Fact]
        public void Reorg_loescht_nur_Sicherungen_vor_dem_Datum()
        {
            string bak = Hilfe.NeuerOrdner();
            DateiConfig dc = new DateiConfig();
            dc.Dateityp = "sta";
            dc.Sicherungsordner = bak;
            // Only alt qualifies: its timestamp prefix is before yesterday and it ends in .sta.
            // neu is dated now, fremd has another extension and ohneDatum has no timestamp prefix.
            string alt = Hilfe.Datei(bak, "20200101120000_a.sta", "x");
            string neu = Hilfe.Datei(bak, DateTime.Now.ToString(AppConfig.BackupDateTimeFormat) + "_b.sta", "x");
            string fremd = Hilfe.Datei(bak, "20200101120000_c.txt", "x");
            string ohneDatum = Hilfe.Datei(bak, "kontoauszug.sta", "x");

            Reorg reorg = new Reorg(dc);
            Reorg.FertigEventArgs fertig = null;
            int prozent = 0;
            reorg.Fertig += (s, e) => fertig = e;
            reorg.Fortschritt += (s, e) => prozent = e.Prozent;
            reorg.Start(DateTime.Today.AddDays(-1));

            Assert.False(File.Exists(alt));
            Assert.True(File.Exists(neu) && File.Exists(fremd) && File.Exists(ohneDatum));
            Assert.Equal(1, fertig.Geloescht);
            Assert.Equal(100, prozent);

            // A second run finds nothing left, so Gesamt is 0 and the no-files message is
            // reported.
            reorg.Start(DateTime.Today.AddDays(-1));
            Assert.Equal(0, fertig.Gesamt);
            Assert.Equal("Keine Dateien zum Löschen gefunden.", fertig.Message);

            // Sicherungsordner fehlt: keine Ausnahme, Fertig meldet den Fehler
            Directory.Delete(bak, true);
            fertig = null;
            // With the backup folder gone, Start must not throw; the error arrives only through
            // Fertig's message.
            reorg.Start(DateTime.Today.AddDays(-1));
            Assert.Equal("Sicherungsordner konnte nicht gelesen werden: " + dc.Sicherungsordner, fertig.Message);
        }

        [Fact]
        public void Regeln_der_Pruefungen_Dateityp_Pfade_Ueberwachung()
        {
            // Surrounding spaces are trimmed; empty, null, wildcard and separator-containing input
            // falls back to '*'.
            Assert.Equal("sta", PathHelper.GetValidDateityp(" sta "));
            foreach (string ungueltig in new[] { "", null, "*.sta", "a/b", "a,b", "*" })
                Assert.Equal("*", PathHelper.GetValidDateityp(ungueltig));

            Assert.True(PathHelper.PathsAreEquivalent("/tmp/ezv/../ezv", "/tmp/ezv"));
            // Two blank paths count as equivalent, but a blank path and a real path do not.
            Assert.True(PathHelper.PathsAreEquivalent(" ", ""));
            Assert.False(PathHelper.PathsAreEquivalent("/tmp/ezv", ""));
            Assert.False(PathHelper.PathsAreEquivalent("/tmp/a", "/tmp/b"));

            Assert.True(DateiConfig.UeberwachungIdentisch("/tmp/in", "sta", "/tmp/in/../in", "sta"));
            // A '*' type matches mt9 in the same folder, so the two watches count as identical.
            Assert.True(DateiConfig.UeberwachungIdentisch("/tmp/in", "*", "/tmp/in", "mt9"));
            Assert.False(DateiConfig.UeberwachungIdentisch("/tmp/in", "sta", "/tmp/in", "mt9"));
            Assert.False(DateiConfig.UeberwachungIdentisch("/tmp/in", "sta", "/tmp/in2", "sta"));
        }
    }
}
