/*
 * Extends an FTP client with one upload run that sends a batch of local text files as a single
 * file to a remote target, then starts a job on the server and archives the sources. DateienSenden
 * drives the whole run: it logs in, moves to the target's directory, rejects a non-empty target,
 * packs the local files into one temp file, uploads it, starts the job, closes the connection and
 * moves or copies the originals into the backup folder. Subscribers to Notify get a progress
 * message before each step. On any failure the connection is closed on a best-effort basis and the
 * exception is rethrown unchanged.
 */
using System;
using System.IO;
using System.Text;

namespace OBVOVO.EZVTransfer.Core
{
    public class FtpClientEx : FtpClient
    {
        // NotifyEventArgs hält Informationen, die benötigt werden um einen
        // Message d.h. eine Meldung von diesem Objekt absetzen zu könen.
        public class NotifyEventArgs : EventArgs
        {
            /// <summary>
            /// Both values are set only by the constructor, so each instance carries one fixed type
            /// and message pair.
            /// </summary>
            private string _typ;
            private string _msg;

            public NotifyEventArgs(string typ, string msg)
            {
                _typ = typ;
                _msg = msg;
            }

            public string Typ
            {
                get { return _typ; }
            }

            public string Message
            {
                get { return _msg; }
            }
        }

        // Notify Event
        public delegate void NotifyHandler(object sender, NotifyEventArgs e);
        public event NotifyHandler Notify;

        public FtpClientEx()
            : base()
        { }

        public FtpClientEx(string server, string username, string password)
            : base(server, username, password)
        { }

        public FtpClientEx(string server, string username, string password, int timeoutSeconds, int port)
            : base(server, username, password, timeoutSeconds, port)
        { }

        /// <summary>
        /// Expects dc.ZielDatei as a path of '/'- or '\'-separated segments whose last segment is
        /// the remote file name. The steps must run in this order: the target check needs the
        /// working directory from the ChangeDir loop, and the originals are archived only after the
        /// upload, the job start and Close have all succeeded.
        /// </summary>
        public void DateienSenden(DateiConfig dc, string[] dateien)
        {
            // An empty batch returns before the backup folder check and before any connection is
            // opened.
            if (dateien.Length < 1)
                return;
            if (!Directory.Exists(dc.Sicherungsordner))
                throw new Exception("Sicherungsordner existiert nicht: " + dc.Sicherungsordner);

            // Der Name der eigentlichen Zieldatei
            string[] split = dc.ZielDatei.Split(new char[] { '/', '\\' });
            // For example "LIB/EZVDAT" splits into {"LIB", "EZVDAT"}, so name is "EZVDAT" and only
            // "LIB" is used as a directory.
            string name = split[split.Length - 1];
            try
            {
                // 1. Anmelden
                notify("Senden", Username + " anmelden an " + Server);
                if (!Login())
                    throw new Exception("Login fehlgeschlagen. Logindaten korrekt?");

                // 2. Setze Namensformat zurück
                // 3. Wähle zu benutzende Tabelle
                notify("Senden", "Nameformat umschalten");
                SetNamefmt();
                Tabelle = name;

                // 4. Zum richtigen Verzeichnis wechseln, den Pfad außer Dateiname auslesen
                notify("Senden", "Zu " + dc.ZielDatei + " wechseln");

                // j stops at the last index, so every segment except the file name is entered in
                // turn; the example above calls ChangeDir("LIB") once.
                for (int i = 0, j = split.Length - 1; i < j; i++)
                    ChangeDir(split[i]);

                // 5. Auf ASCII-Modus umschalten
                notify("Senden", "ASCII-Modus wählen");
                BinaryMode = false;

                // 6. Dateiname holen, Größe holen(um prüfen zu können, ob es eine entsprechende Remotedatei gibt)
                notify("Senden", "Zieldatei prüfen");
                // The size is found by downloading the target into a fresh temp file and reading
                // that file's length.
                string tempOut = Path.GetTempFileName();
                Download(name, tempOut); // name ist der Name der Zieldatei
                long fileZieldateiSize = new FileInfo(tempOut).Length;
                Logger.Log("Size of target file [" + dc.ZielDatei + "] is [" + fileZieldateiSize.ToString() + "]", (int)LE.FTP_SIZE_CHECK_BEFORE_SENDING, LC.CoreFtpClientEx);
                // A temp file that cannot be deleted is only logged as a warning and does not stop
                // the send.
                try { File.Delete(tempOut); }
                catch (Exception ex) { Logger.Log(ex, LL.Medium, LT.Warning, (int)LE.OPERATION_OVERHEAD, LC.CoreFtpClientEx); }

                // 7. Wenn existierend, Fehlermeldung mit Möglichkeit mit oder ohne FTPLösch absenden
                if (fileZieldateiSize > 0)
                {
                    Logger.Log("Target file [" + dc.ZielDatei + "] isn't empty", LL.Medium, LT.Warning, 2, LC.CoreFtpClientEx);
                    throw new global::Core.TargetFileNotEmptyEx(dc.ZielDatei);
                }

                // 8. Alle Dateien in eine stellen
                notify("Senden", "Dateien zusammenstellen");
                string fileToUpload;
                try
                {
                    fileToUpload = packeUploadFiles(dateien);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, (int)LE.OPERATION_FINAL, LC.CoreFtpClientEx);
                    // The new exception carries only the original message; the full exception is
                    // logged just before.
                    throw new Exception("Fehler beim Zusammenstellen der Dateien:\n\n" + ex.Message);
                }

                // 9. Hochladen
                notify("Senden", "Datei(en) senden");
                Upload(fileToUpload); // Teuer

                // 10. Abmelden und AutoSteuerungJob starten
                notify("Senden", "Vom Server abmelden");
                // The parameter is trimmed and then padded or cut to exactly 10 characters: "AB"
                // becomes "AB" plus eight spaces, and "ABCDEFGHIJKL" becomes "ABCDEFGHIJ".
                StarteAS400Job(dc.AS400Programm, dc.AS400Parameter.Trim().PadRight(10, ' ').Substring(0, 10));
                Close();

                // 11. Alte Dateien löschen oder in das Sicherungsverzeichnis verschieben (Letzteres ist eigentlich immer der Fall)
                notify("Senden", "Datei(en) sichern und löschen");
                File.Delete(fileToUpload);
                // If archiving fails, the upload and the job have already run; the exception
                // reaches the outer catch, which calls Close again.
                loescheDateien(dateien, UserConfig.GetInstance().AlteDateienLoeschen, dc.Sicherungsordner);
                notify("EZV", "Bereit");
            }
            catch
            {
                try
                {
                    // A failure while closing is swallowed so that it cannot replace the original
                    // exception.
                    Close();
                }
                catch { }
                // A bare throw keeps the original exception and its stack trace for the caller.
                throw; // Zurückwerfen
            }
        }

        private void notify(string typ, string msg)
        {
            // Without subscribers no event args are created.
            if (Notify != null)
                Notify(this, new NotifyEventArgs(typ, msg));
        }

        /// <summary>
        /// Returns the path of a new temp file holding all input files' lines in array order; the
        /// caller must delete it.
        /// </summary>
        private string packeUploadFiles(string[] dateien)
        {
            // Zu sendende Dateien in eine Datei kopieren.
            string fileToUpload = Path.GetTempFileName();
            StreamReader srFileToRead = null;

            Encoding enc = Encoding.Default; // ANSI

            // GetTempFileName has already created an empty file, so opening it for append starts
            // writing at offset zero.
            StreamWriter swToUpl = new StreamWriter(fileToUpload, true, enc);
            try
            {
                foreach (string file in dateien)
                {
                    srFileToRead = new StreamReader(file, enc);
                    while (!srFileToRead.EndOfStream)
                        swToUpl.WriteLine(srFileToRead.ReadLine());
                    srFileToRead.Close();
                }
            }
            finally
            {
                // This covers an exception thrown while a reader is open; for a reader that has
                // already been closed, Close has no effect.
                if (srFileToRead != null)
                    srFileToRead.Close();
                swToUpl.Close();
            }
            return fileToUpload;
        }
        private void loescheDateien(string[] dateien, Boolean dateienLoeschen, string sicherungsordner)
        {
            // The prefix is the backup folder path as returned by PathHelper.AddDS, then the
            // current time in AppConfig.BackupDateTimeFormat, then an underscore, so "a.txt" is
            // archived under that prefix followed by "a.txt".
            string sicherung = String.Format("{0}{1}_", PathHelper.AddDS(sicherungsordner),
                DateTime.Now.ToString(AppConfig.BackupDateTimeFormat));
            foreach (string file in dateien)
            {
                try
                {
                    // True moves the original out of its folder; false copies it and leaves the
                    // original in place.
                    if (dateienLoeschen) File.Move(file, sicherung + Path.GetFileName(file));
                    else File.Copy(file, sicherung + Path.GetFileName(file));
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, "Folgende Datei kann nicht in den Sicherungsordner kopiert/verschoben werden: " + file,
                        (int)LE.FILE_SAVE, LC.FILESYSTEM);
                    // The first failing file ends the loop: files before it are already archived,
                    // and files after it are left untouched.
                    throw;
                }
            }
        }

    }
}
