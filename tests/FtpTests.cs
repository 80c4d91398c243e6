/*
 * Runs FtpClientEx.DateienSenden against the local placeholder FTP server and checks what arrives
 * in its processed and remote-command logs, what lands in the backup folder and what stays in the
 * watched folder. Each test builds a fresh temporary folder and DateiConfig through Hilfe. The
 * first two tests also empty the server's target file and logs first, so output from earlier tests
 * cannot leak in. The failure cases assert on the exception type and the start of its message, and
 * on whether the source file survives.
 */
using System;
using System.IO;
using OBVOVO.EZVTransfer.Core;
using Xunit;

namespace OBVOVO.EZVTransfer.Tests
{
    /// <summary>FtpClientEx.DateienSenden gegen den AS/400-Platzhalter aus stubs/ (127.0.0.1:21).</summary>
    public class FtpTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void DateienSenden_schickt_beide_Dateien_startet_Programm_und_sichert(bool alteDateienLoeschen)
        {
            string basis = Hilfe.NeuerOrdner();
            DateiConfig dc = Hilfe.StaConfig(basis);
            // The flag is set on the reloaded settings singleton, not on dc. The final assertion
            // expects both source files to remain exactly when it is false.
            Hilfe.Einstellungen(Path.Combine(basis, "config.xml"), dc).AlteDateienLoeschen = alteDateienLoeschen;
            Hilfe.FtpLeeren();
            string a = Hilfe.Datei(dc.UeberwachterOrdner, "a.sta", ":20:EINS\n");
            string b = Hilfe.Datei(dc.UeberwachterOrdner, "b.sta", ":20:ZWEI\n");

            new FtpClientEx("localhost", Hilfe.FtpUser, Hilfe.FtpPwd).DateienSenden(dc, new[] { a, b });

            string verarbeitet = Hilfe.FtpLog("processed.log");
            Assert.Contains(":20:EINS", verarbeitet);
            Assert.Contains(":20:ZWEI", verarbeitet);
            // The parameter is expected to be padded with blanks to ten characters: USER plus six
            // spaces.
            Assert.Equal("CALL PGM(E17BASE/EZ00100C) PARM('USER      ')\n", Hilfe.FtpLog("rcmd.log"));
            string[] gesichert = Directory.GetFiles(dc.Sicherungsordner);
            Assert.Equal(2, gesichert.Length);
            foreach (string s in gesichert)
                Assert.Matches(@"^\d{14}_[ab]\.sta$", Path.GetFileName(s));
            // With deletion off, both sources must still exist; with it on, at least one of them
            // must be gone.
            Assert.Equal(!alteDateienLoeschen, File.Exists(a) && File.Exists(b));
        }

        [Fact]
        public void Volle_Zieldatei_ergibt_TargetFileNotEmptyEx_ohne_Upload()
        {
            string basis = Hilfe.NeuerOrdner();
            DateiConfig dc = Hilfe.StaConfig(basis);
            Hilfe.Einstellungen(Path.Combine(basis, "config.xml"), dc);
            Hilfe.FtpLeeren();
            // A non-empty target file on the server side is the case in which DateienSenden must
            // refuse to upload.
            File.WriteAllText(Hilfe.ZielPfad, "ALT\n");
            string a = Hilfe.Datei(dc.UeberwachterOrdner, "a.sta", "NEU\n");

            global::Core.TargetFileNotEmptyEx ex = Assert.Throws<global::Core.TargetFileNotEmptyEx>(
                () => new FtpClientEx("localhost", Hilfe.FtpUser, Hilfe.FtpPwd).DateienSenden(dc, new[] { a }));

            Assert.Equal(Hilfe.Ziel, ex.TargetFile);
            // The old server content must be untouched, no program may have been started, and the
            // local file stays for a later attempt.
            Assert.Equal("ALT\n", File.ReadAllText(Hilfe.ZielPfad));
            Assert.Equal("", Hilfe.FtpLog("rcmd.log"));
            Assert.True(File.Exists(a));
        }

        [Fact]
        public void Falsches_Passwort_ergibt_Login_fehlgeschlagen()
        {
            string basis = Hilfe.NeuerOrdner();
            DateiConfig dc = Hilfe.StaConfig(basis);
            string a = Hilfe.Datei(dc.UeberwachterOrdner, "a.sta", "x");

            // Assert.Throws requires exactly the type Exception, not a subclass, so the client has
            // to throw a plain Exception here.
            Exception ex = Assert.Throws<Exception>(
                () => new FtpClientEx("localhost", Hilfe.FtpUser, "falsch").DateienSenden(dc, new[] { a }));

            Assert.StartsWith("Login fehlgeschlagen", ex.Message);
        }

        [Fact]
        public void Unerwartete_Antwort_des_Servers_wird_als_Ausnahme_weitergegeben()
        {
            string basis = Hilfe.NeuerOrdner();
            DateiConfig dc = Hilfe.StaConfig(basis);
            // FEHLT is never created under the server root, so the server rejects the directory
            // change.
            dc.ZielDatei = "FEHLT/EMT940BIG";
            string a = Hilfe.Datei(dc.UeberwachterOrdner, "a.sta", "x");

            Exception ex = Assert.Throws<Exception>(
                () => new FtpClientEx("localhost", Hilfe.FtpUser, Hilfe.FtpPwd).DateienSenden(dc, new[] { a }));

            Assert.StartsWith("550 ", ex.Message); // Antwort auf CWD FEHLT
            Assert.True(File.Exists(a));
        }

        [Fact]
        public void Fehlender_Sicherungsordner_bricht_vor_der_Verbindung_ab()
        {
            string basis = Hilfe.NeuerOrdner();
            DateiConfig dc = Hilfe.StaConfig(basis);
            // The unresolvable host name makes a connection attempt fail with a different message,
            // so the expected message shows that the folder check runs first.
            Directory.Delete(dc.Sicherungsordner);
            FtpClientEx ftp = new FtpClientEx("nicht.vorhanden.invalid", "", "");
            string meldungen = "";
            ftp.Notify += (s, e) => meldungen += e.Message;

            Exception ex = Assert.Throws<Exception>(
                () => ftp.DateienSenden(dc, new[] { Hilfe.Datei(dc.UeberwachterOrdner, "a.sta", "x") }));

            Assert.StartsWith("Sicherungsordner existiert nicht", ex.Message);
            // No Notify message was raised, which further shows that nothing happened before the
            // check failed.
            Assert.Equal("", meldungen);
        }
    }
}
