/*
 * Shared helpers for the tests: fresh temporary folders, sample files, a DateiConfig for .sta
 * files, and settings written to disk and reloaded into the UserConfig singleton. They also locate
 * the placeholder server's root folder and read its logs, and call non-public members of the
 * service through reflection. Tests usually call NeuerOrdner and StaConfig first, then
 * Einstellungen, and FtpLeeren before any upload whose server logs they inspect.
 */
using System;
using System.IO;
using System.Reflection;
using OBVOVO.EZVTransfer.Core;
using Xunit;

// UserConfig ist ein Singleton, die FTP-Zieldatei gibt es nur einmal: Tests nacheinander.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OBVOVO.EZVTransfer.Tests
{
    /// <summary>Gemeinsames der Tests: Ordner, Einstellungen, der FTP-Platzhalter aus stubs/.</summary>
    static class Hilfe
    {
        // Der Platzhalter läuft mit: /usr/bin/python3 stubs/as400_ftp.py $EZV_FTP_ROOT ezv ezv
        public const string FtpUser = "ezv";
        public const string FtpPwd = "ezv";
        /// <summary>
        /// Path of the target file relative to the server root; ZielPfad maps it onto the local
        /// disk so tests can fill or read it directly.
        /// </summary>
        public const string Ziel = "E17DEZV/EMT940BIG";

        public static string FtpRoot
        {
            // Falls back to a fixed folder when the environment variable is unset; it must match
            // the root the placeholder was started with.
            get { return Environment.GetEnvironmentVariable("EZV_FTP_ROOT") ?? "/tmp/ezv-as400"; }
        }

        public static string ZielPfad
        {
            get { return Path.Combine(FtpRoot, Ziel); }
        }

        public static string NeuerOrdner()
        {
            // The GUID in format N gives 32 hex digits without dashes, so every call yields a
            // distinct folder and tests cannot see each other's files.
            string d = Path.Combine(Path.GetTempPath(), "ezv-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }

        /// <summary>Leert Zieldatei und Protokolle des Platzhalters.</summary>
        public static void FtpLeeren()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ZielPfad));
            // The target is emptied rather than deleted, because an empty target is the state in
            // which uploads go through.
            File.WriteAllText(ZielPfad, "");
            // File.Delete does not throw for a missing file, so this also works before the first
            // upload has written any log.
            File.Delete(Path.Combine(FtpRoot, "rcmd.log"));
            File.Delete(Path.Combine(FtpRoot, "processed.log"));
        }

        public static string FtpLog(string name)
        {
            string p = Path.Combine(FtpRoot, name);
            // A missing log reads as an empty string, so tests can assert that no command was run.
            return File.Exists(p) ? File.ReadAllText(p) : "";
        }

        public static DateiConfig StaConfig(string basis)
        {
            DateiConfig dc = new DateiConfig();
            dc.OriginalText = "Kontoauszüge";
            dc.Dateityp = "sta";
            dc.ZielDatei = Ziel;
            dc.AS400Programm = "E17BASE/EZ00100C";
            dc.AS400Parameter = "USER";
            dc.Sicherungsordner = Path.Combine(basis, "bak");
            dc.UeberwachterOrdner = Path.Combine(basis, "in");
            Directory.CreateDirectory(dc.UeberwachterOrdner);
            return dc;
        }

        /// <summary>Neue Einstellungen (Server localhost, Benutzer des Platzhalters), gespeichert unter pfad und geladen.</summary>
        public static UserConfig Einstellungen(string pfad, params DateiConfig[] configs)
        {
            // The path lies in a brand-new folder, so it can never exist, and settings left over
            // from earlier tests are dropped.
            UserConfig.Reload(Path.Combine(NeuerOrdner(), "fehlt.xml")); // liefert leere Einstellungen
            UserConfig conf = UserConfig.GetInstance();
            conf.Server = "localhost";
            conf.User = FtpUser;
            conf.Pwd = FtpPwd;
            conf.WatchDelay = 1;
            conf.DateiConfigs.AddRange(configs);
            // Saving and reloading sends the settings through the file, so the returned instance
            // is whatever GetInstance gives after reading pfad.
            Assert.True(conf.Save(pfad));
            Assert.True(UserConfig.Reload(pfad));
            return UserConfig.GetInstance();
        }

        public static string Datei(string ordner, string name, string inhalt)
        {
            string p = Path.Combine(ordner, name);
            File.WriteAllText(p, inhalt);
            return p;
        }

        public static object Rufe(object o, string methode, params object[] args)
        {
            // Calls a non-public instance method by name. GetMethod returns null for an unknown
            // name, and Invoke then fails with a NullReferenceException.
            return o.GetType().GetMethod(methode, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        public static T Feld<T>(object o, string name)
        {
            // Reads a non-public instance field by name and casts it to T.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }
    }
}
