/*
 * Deletes backup files older than a given day from the backup folder of one DateiConfig and
 * reports through two events. Start lists the folder's top-level files with the configured
 * extension and keeps those whose name begins with a date in AppConfig.BackupDateTimeFormat that
 * falls before the limit day. It then deletes them one by one and raises Fortschritt with a
 * percentage after each attempt. Fertig is raised once per Start call on every path, including a
 * failed folder read. Folder-read and delete errors are logged under LC.CoreReorg rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

namespace OBVOVO.EZVTransfer.Core
{
    /// <summary>
    /// Reorganisiert den Dateiordnerinhalt einer Konfiguration.
    /// </summary>
    public class Reorg
    {
        /// <summary>
        /// Set once by the constructor and read on each Start call for Sicherungsordner and
        /// Dateityp.
        /// </summary>
        private DateiConfig _config;

        public event FortschrittHandler Fortschritt;

        public class FortschrittEventArgs : EventArgs
        {
            private Int32 _prozent;

            /// <param name="prozent">Abgeschlossene Prozente.</param>
            public FortschrittEventArgs(Int32 prozent)
            {
                _prozent = prozent;
            }

            /// <summary>
            /// Abgeschlossene Prozente.
            /// </summary>
            public Int32 Prozent
            {
                get { return _prozent; }
            }
        }

        public delegate void FortschrittHandler(object sender, FortschrittEventArgs e);
        
        /// <summary>
        /// Wird ausgelöst, wenn die Reorganisation zuende gelaufen ist.
        /// </summary>
        public event FertigHandler Fertig;

        public class FertigEventArgs : EventArgs
        {
            private string _msg;
            private Int32 _geloescht;
            private Int32 _gesamt;

            public FertigEventArgs(string msg, Int32 geloescht, Int32 gesamt)
            {
                _msg = msg;
                _geloescht = geloescht;
                _gesamt = gesamt;
            }

            public Int32 Geloescht
            {
                get { return _geloescht; }
            }

            public Int32 Gesamt
            {
                get { return _gesamt; }
            }

            /// <summary>
            /// Nachricht.
            /// </summary>
            public string Message
            {
                get { return _msg; }
            }
        }

        public delegate void FertigHandler(object sender, FertigEventArgs e);

        /// <param name="config">Die Konfiguration.</param>
        public Reorg(DateiConfig config)
        {
            // Rejecting null here lets Start dereference _config without checks.
            if (config == null)
                throw new ArgumentNullException("config");
            _config = config;
        }

        /// <summary>
        /// Löscht im Sicherungsordner alle Dateien, die vor Datum 'limit' liegen.<para />
        /// Sollte ein Fehler während der Verarbeitung auftreten, wird KEINE Ausnahme geschmissen, sondern ins Log geschrieben.
        /// </summary>
        /// <param name="limit">Das Datum der alle Dateien aus dem Sicherungsordner gelöscht werden sollen. Datum + Zeit sind egal.</param>
        public void Start(DateTime limit)
        {
            // Dropping the time part makes the comparison day-based: with a limit of 10 March
            // 14:00, a file dated 9 March is deleted but one dated 10 March is kept.
            limit = limit.Date;

            string[] files;
            try
            {
                // Dateityp is appended after "*.", so "xml" yields the pattern "*.xml";
                // subdirectories are not searched.
                files = Directory.GetFiles(_config.Sicherungsordner, "*." + _config.Dateityp, SearchOption.TopDirectoryOnly);
            }
            catch (Exception ex)
            {
                string msg = "Sicherungsordner konnte nicht gelesen werden: " + _config.Sicherungsordner;
                Logger.Log(ex, msg, LT.Error, LC.CoreReorg);
                // Subscribers still get Fertig with zero counts, so a caller waiting for
                // completion is released even when the folder could not be read.
                if (Fertig != null)
                    Fertig(this, new FertigEventArgs(msg, 0, 0));
                return;
            }


            string format = AppConfig.BackupDateTimeFormat;
            int formatLen = format.Length;
            List<string> fileList = new List<string>(files.Length);
            DateTime date;

            foreach (string file in files)
            {
                string filename = Path.GetFileName(file);
                // The name must be strictly longer than the format string. As many leading
                // characters as the format has are parsed with the invariant culture, and names
                // that do not parse are left untouched.
                if (filename.Length > formatLen)
                    if (DateTime.TryParseExact(filename.Substring(0, formatLen), format, DateTimeFormatInfo.InvariantInfo,
                                               DateTimeStyles.None, out date) && limit > date.Date)
                        fileList.Add(file);
            }

            Int32 fileCount = fileList.Count;
            if (fileCount > 0)
            {
                Int32 currentFile = 0;
                Int32 geloescht = 0;
                foreach (string file in fileList)
                {
                    currentFile++;
                    try
                    {
                        File.Delete(file);
                        geloescht++;
                    }
                    catch (Exception ex)
                    {
                        // A failed deletion only logs a warning; the loop goes on and the file is
                        // not counted in geloescht.
                        Logger.Log(ex, "Datei konnte nicht gelöscht werden: " + file, LT.Warning, LC.CoreReorg);
                    }

                    if (Fortschritt != null)
                    {
                        // The ratio is truncated: file 1 of 3 gives 33, file 2 gives 66, file 3
                        // gives 100.
                        Int32 prozent = (Int32)(((double)currentFile / fileCount) * 100.0);
                        if (prozent > 100)
                            prozent = 100;

                        Fortschritt(this, new FortschrittEventArgs(prozent));
                    }
                }

                // Geloescht can be lower than Gesamt when deletions failed, e.g. "Es wurden 2 von
                // 3 Dateien gelöscht."
                if (Fertig != null)
                    Fertig(this, new FertigEventArgs("Es wurden " + geloescht + " von " + fileCount + " Dateien gelöscht.", geloescht, fileCount));
            }
            else
            {
                if (Fertig != null)
                    Fertig(this, new FertigEventArgs("Keine Dateien zum Löschen gefunden.", 0, 0));
            }
        }
    }
}
