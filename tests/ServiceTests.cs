/*
 * Tests the service and its parts. An end-to-end run starts ServiceTransfer through reflection and
 * watches the placeholder server's logs. Further tests cover the Retry result of
 * FileTransferAction, duplicate rejection and thread safety of ActionQueue, event delivery of
 * ExFSW under load, the back-off steps of RetryCounter, and the process exit when a watched folder
 * is missing. Asynchronous outcomes are polled with warte instead of fixed sleeps, so each check
 * waits only as long as needed, up to its limit.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using OBVOVO.EZVTransfer.Core;
using OBVOVO.EZVTransfer.Service;
using Xunit;

namespace OBVOVO.EZVTransfer.Tests
{
    public class ServiceTests
    {
        /// <summary>
        /// Polls every 250 ms until the condition holds or time runs out, then checks once more so
        /// a condition that became true during the last sleep still counts.
        /// </summary>
        private static bool warte(Func<bool> bedingung, int sekunden)
        {
            for (DateTime ende = DateTime.Now.AddSeconds(sekunden); DateTime.Now < ende; Thread.Sleep(250))
                if (bedingung())
                    return true;
            return bedingung();
        }

        [Fact]
        public void Dienst_sendet_wartende_und_neue_Dateien_des_ueberwachten_Ordners_und_reorganisiert()
        {
            string basis = Hilfe.NeuerOrdner();
            DateiConfig dc = Hilfe.StaConfig(basis);
            dc.OrdnerUeberwachen = true;
            dc.Reorg = true;
            dc.ReorgLimit = DateiConfig.MIN_REORG;
            // Unlike the other tests, the settings are written to UserConfig.SavePath, the place
            // the started service is expected to read them from.
            Hilfe.Einstellungen(UserConfig.SavePath, dc);
            Hilfe.FtpLeeren();
            // An old backup file that the reorganisation run below is expected to delete.
            string alt = Hilfe.Datei(dc.Sicherungsordner, "20200101000000_alt.sta", "x");
            Hilfe.Datei(dc.UeberwachterOrdner, "wartet.sta", ":20:WARTET\n");
            // A file of another type must stay in the watched folder, as the last assertion
            // checks.
            Hilfe.Datei(dc.UeberwachterOrdner, "anderer.txt", "bleibt");

            ServiceTransfer service = new ServiceTransfer();
            // OnStart takes a string array; wrapping it in an object array stops params from
            // treating the empty string array as zero arguments.
            Hilfe.Rufe(service, "OnStart", new object[] { new string[0] });
            try
            {
                // The waiting file is sent at start-up; the new one is only picked up through the
                // watcher, hence the longer limit.
                Assert.True(warte(() => Hilfe.FtpLog("processed.log").Contains(":20:WARTET"), 30));
                Hilfe.Datei(dc.UeberwachterOrdner, "neu.sta", ":20:NEU\n");
                Assert.True(warte(() => Hilfe.FtpLog("processed.log").Contains(":20:NEU"), 60));
                // Three backups: the old one plus one for each of the two sent files.
                Assert.True(warte(() => Directory.GetFiles(dc.Sicherungsordner).Length == 3, 10));

                // Reorg: der Timer läuft (30 Minuten nach dem Start, dann täglich)
                System.Timers.Timer timer = Hilfe.Feld<System.Timers.Timer>(service, "_timer");
                Assert.True(timer.Enabled);
                // Calling the handler directly runs the reorganisation now instead of after the
                // initial delay; the two nulls are the sender and the event arguments.
                Hilfe.Rufe(service, "_timer_Elapsed", null, null);
                Assert.False(File.Exists(alt));
                // Only the old backup is removed; the two fresh ones remain.
                Assert.Equal(2, Directory.GetFiles(dc.Sicherungsordner).Length);
                // After the first run the interval is one day, 86,400,000 ms.
                Assert.Equal(TimeSpan.FromHours(24).TotalMilliseconds, timer.Interval);
            }
            finally
            {
                // Stopping in finally shuts the service down even when an assertion fails.
                Hilfe.Rufe(service, "OnStop");
            }
            // Two non-empty lines means one program call per sent file; splitting on newline
            // leaves an empty last element, which the filter drops.
            Assert.Equal(2, Hilfe.FtpLog("rcmd.log").Split('\n').Count(z => z.Length > 0));
            Assert.Equal(new[] { "anderer.txt" }, Directory.GetFiles(dc.UeberwachterOrdner).Select(Path.GetFileName));
        }

        [Fact]
        public void FileTransferAction_Retry_solange_Zieldatei_nicht_leer_dann_Success()
        {
            string basis = Hilfe.NeuerOrdner();
            DateiConfig dc = Hilfe.StaConfig(basis);
            UserConfig conf = Hilfe.Einstellungen(Path.Combine(basis, "config.xml"), dc);
            Hilfe.FtpLeeren();
            File.WriteAllText(Hilfe.ZielPfad, "ALT\n");
            string a = Hilfe.Datei(dc.UeberwachterOrdner, "a.sta", "NEU\n");
            FileTransferAction action = new FileTransferAction(conf, dc, a);

            // While the server target still holds data, the action reports Retry and keeps the
            // source file.
            Assert.Equal(ActionResult.Retry, action.Run());
            Assert.True(File.Exists(a));

            File.WriteAllText(Hilfe.ZielPfad, "");
            // Once the target is emptied, the same action succeeds and the source file is gone.
            Assert.Equal(ActionResult.Success, action.Run());
            Assert.False(File.Exists(a));
        }

        [Fact]
        public void ActionQueue_nimmt_eine_Aktion_fuer_dieselbe_Datei_nur_einmal()
        {
            string basis = Hilfe.NeuerOrdner();
            DateiConfig dc = Hilfe.StaConfig(basis);
            UserConfig conf = Hilfe.Einstellungen(Path.Combine(basis, "config.xml"), dc);
            ActionQueue queue = new ActionQueue();

            Assert.True(queue.EnqueueOnce(new FileTransferAction(conf, dc, "/tmp/in/a.sta")));
            // in/../in/a.sta names the same file as in/a.sta, so the second action is refused as a
            // duplicate.
            Assert.False(queue.EnqueueOnce(new FileTransferAction(conf, dc, "/tmp/in/../in/a.sta")));
            Assert.True(queue.EnqueueOnce(new FileTransferAction(conf, dc, "/tmp/in/b.sta")));
            // WaitAction entries with the same value also count as duplicates.
            Assert.True(queue.EnqueueOnce(new WaitAction(1)));
            Assert.False(queue.EnqueueOnce(new WaitAction(1)));
        }

        [Fact]
        public void ActionQueue_und_ExFSW_verlieren_unter_mehreren_Threads_keinen_Eintrag()
        {
            // Enqueue (Start, Überwachung) neben Dequeue im Worker
            ActionQueue queue = new ActionQueue();
            // A large count keeps enqueue and dequeue overlapping long enough to expose lost
            // entries.
            const int anzahl = 200000;
            Exception fehler = null;
            Thread fuellen = new Thread(() =>
            {
                try { for (int i = 0; i < anzahl; i++) queue.Enqueue(new WaitAction(i)); }
                catch (Exception ex) { fehler = ex; }
            });
            fuellen.Start();
            int geholt = 0;
            // Dequeue returns null when the queue is empty, so the loop busy-polls; the deadline
            // stops it from hanging if entries are lost.
            for (DateTime ende = DateTime.Now.AddSeconds(30); geholt < anzahl && DateTime.Now < ende; )
                if (queue.Dequeue() != null)
                    geholt++;
            // Join with a limit keeps a stuck producer from blocking the test run.
            Assert.True(fuellen.Join(10000));
            Assert.Null(fehler);
            Assert.Equal(anzahl, geholt);
            Assert.True(queue.IsEmpty);

            // Ereignisse des Watchers neben dem Prüf-Thread, der die Liste abarbeitet
            string ordner = Hilfe.NeuerOrdner();
            UserConfig conf = Hilfe.Einstellungen(Path.Combine(ordner, "config.xml"));
            // The smallest delay values make the check thread work through the list as fast as
            // possible while events keep arriving.
            conf.WatchDelay = 0;
            conf.LogLevel = LL.Low; // Niedrig: nur Fehler protokollieren
            ExFSW watcher = new ExFSW(ordner, "*.sta");
            watcher.SleepDuration = 1;
            ConcurrentDictionary<string, bool> gemeldet = new ConcurrentDictionary<string, bool>();
            // ConcurrentDictionary is used because the handlers may run on other threads; a file
            // reported both as created and as changed counts once.
            watcher.CreatedComplete += (s, e) => gemeldet[e.FullPath] = true;
            watcher.ChangedComplete += (s, e) => gemeldet[e.FullPath] = true;
            watcher.EnableRaisingEvents = true;
            try
            {
                for (int i = 0; i < 2000; i++)
                    Hilfe.Datei(ordner, i + ".sta", "x");
                // All 2000 files must be reported, and FileQueue must be back to null once the
                // check thread has worked through the list.
                Assert.True(warte(() => gemeldet.Count == 2000 && watcher.FileQueue == null, 30));
            }
            finally
            {
                // Disabling events in finally stops the watcher even if the wait times out.
                watcher.EnableRaisingEvents = false;
            }
        }

        [Fact]
        public void RetryCounter_Wartezeiten_steigen_bis_eine_Stunde()
        {
            RetryCounter zaehler = new RetryCounter();
            // The last step repeats: after eight increments the delay is still 3600 seconds.
            int[] erwartet = { 30, 60, 180, 300, 600, 900, 1800, 3600, 3600 };
            foreach (int sekunden in erwartet)
            {
                Assert.Equal(sekunden, zaehler.Delay);
                zaehler.Increment();
            }
            zaehler.Reset();
            Assert.Equal(30, zaehler.Delay);
        }

        [Fact]
        public void Fehlender_Ueberwachungsordner_beendet_mono_service_mit_202008()
        {
            string basis = Hilfe.NeuerOrdner();
            DateiConfig dc = Hilfe.StaConfig(basis);
            dc.OrdnerUeberwachen = true;
            dc.UeberwachterOrdner = Path.Combine(basis, "fehlt");
            Hilfe.Einstellungen(Path.Combine(basis, "OBVOVO", "EZV", "config.xml"), dc);

            // The service assembly runs in a separate mono-service process so its exit code can be
            // seen; the lock file is placed in the test folder.
            ProcessStartInfo psi = new ProcessStartInfo("mono-service",
                "--debug -l:" + Path.Combine(basis, "lock") + " \"" + typeof(ServiceTransfer).Assembly.Location + "\"");
            psi.UseShellExecute = false;
            // XDG_CONFIG_HOME points at the test folder, which is why the settings were saved
            // under OBVOVO/EZV below it.
            psi.EnvironmentVariables["XDG_CONFIG_HOME"] = basis;
            // Event log entries go to local files under basis/log, which are read back afterwards.
            psi.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + Path.Combine(basis, "log");
            using (Process p = Process.Start(psi))
            {
                // A service that does not exit within 60 seconds fails the test here instead of
                // hanging it.
                Assert.True(p.WaitForExit(60000));
                // 202008 & 0xFF is 24.
                Assert.Equal(202008 & 0xFF, p.ExitCode); // Linux behält nur die unteren 8 Bit
            }
            // All files below the log folder are joined, so the check does not depend on which
            // file the entry was written to.
            string eintraege = string.Join("\n", Directory.GetFiles(Path.Combine(basis, "log"), "*", SearchOption.AllDirectories)
                .Select(File.ReadAllText));
            Assert.Contains("Zu überwachendes Verzeichnis existiert nicht: " + dc.UeberwachterOrdner, eintraege);
        }
    }
}
